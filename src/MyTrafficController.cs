/*
 * Keeps the child objects of this transform spread around currentVehicle. Start launches
 * ManageFootPathTraffic. On each pass it takes every child farther away than
 * distanceBWFootPathTrafficAndVehicle, moves it to a random spot around the vehicle and switches
 * it back on. It then waits and starts the next pass. LateUpdate moves the whole parent, and every
 * child with it, each frame.
 */
using UnityEngine;
using UnityEngine.AI;
using System.Collections;

public class MyTrafficController : MonoBehaviour
{
	public Transform currentVehicle;
	public float DelayForFootPathTraffic = 5;
	public float distanceBWFootPathTrafficAndVehicle = 20;
	private WaitForSeconds footPathDelay;
	private Vector3 trafficDumyPath = new Vector3 (0, 0, 0);
	private Vector3 pathPos;
	private WaitForSeconds moveDelay = new WaitForSeconds (0.15f);

	void Start ()
	{
		footPathDelay = new WaitForSeconds (DelayForFootPathTraffic);
		StartCoroutine (ManageFootPathTraffic ());
	}

	IEnumerator ManageFootPathTraffic ()
	{
		// The yaw is the vehicle's local yaw plus 75 degrees. It is taken once per pass, so every
		// child moved in that pass gets the same facing.
		pathPos = new Vector3 (0, currentVehicle.localEulerAngles.y + 75, 0);
		foreach (Transform traffic in transform) {
			// Children within range are skipped and add no delay.
			if (Vector3.Distance (traffic.position, currentVehicle.position) > distanceBWFootPathTrafficAndVehicle) {
				traffic.gameObject.SetActive (false);
				// The agent stays off while the position is written directly. It is turned on
				// again only after the move.
				traffic.GetComponent<NavMeshAgent> ().enabled = false;
				// The int maximum is exclusive, so the result is 0 to 3. Each case picks one
				// diagonal quadrant around the vehicle. For example, case 1 subtracts from both x
				// and z. Each offset lies from 10 to distance minus 1. With the default 20 that is
				// 10 to 19 per axis, about 14.1 to 26.9 units away in total.
				switch (Random.Range (0, 100000) % 4) {
				case 0:
					// The height is set to -100. The check below therefore rests on the height the
					// object has after it is switched back on.
					traffic.position = new Vector3 (currentVehicle.position.x + Random.Range (10f, distanceBWFootPathTrafficAndVehicle - 1), -100, currentVehicle.position.z + Random.Range (10f, distanceBWFootPathTrafficAndVehicle - 1));
					break;
				case 1:
					traffic.position = new Vector3 (currentVehicle.position.x - Random.Range (10f, distanceBWFootPathTrafficAndVehicle - 1), -100, currentVehicle.position.z - Random.Range (10f, distanceBWFootPathTrafficAndVehicle - 1));
					break;
				case 2:
					traffic.position = new Vector3 (currentVehicle.position.x - Random.Range (10f, distanceBWFootPathTrafficAndVehicle - 1), -100, currentVehicle.position.z + Random.Range (10f, distanceBWFootPathTrafficAndVehicle - 1));
					break;
				case 3:
					traffic.position = new Vector3 (currentVehicle.position.x + Random.Range (10f, distanceBWFootPathTrafficAndVehicle - 1), -100, currentVehicle.position.z - Random.Range (10f, distanceBWFootPathTrafficAndVehicle - 1));
					break;
				}

				traffic.GetComponent<NavMeshAgent> ().enabled = true;
				traffic.gameObject.SetActive (true);
				if (traffic.position.y > 0) {
					traffic.localEulerAngles = pathPos;
					traffic.GetComponent<NavMeshAgent> ().SetDestination (traffic.GetChild (0).position);
				}
				// Each moved child adds 0.15 s, so a pass over n distant children lasts at least
				// 0.15n seconds.
				yield return moveDelay;
			}
		}
		yield return footPathDelay;
		// The new pass is started only after this one has waited, so there is one chain of passes
		// at a time.
		StartCoroutine (ManageFootPathTraffic ());
	}

	void LateUpdate ()
	{
		// Translate works in local space by default. The parent drifts 0.5 units per second along
		// each of its own axes.
		transform.Translate (Vector3.one * 0.5f * Time.deltaTime);
	}
}
