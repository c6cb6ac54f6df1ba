/*
 * Runs the same recycling loop as the footpath version, this time for child vehicles around
 * currentVehicle. Children out of range are disabled, dropped at a random diagonal offset of 10 to
 * distance minus 1 per axis, and re-enabled. Only those above height 0 get a destination. Unlike
 * the footpath version, each placed vehicle is turned to look at its first child, and LateUpdate
 * moves every child on its own instead of the parent.
 */
using UnityEngine;
using UnityEngine.AI;
using System.Collections;

public class MyVehicleTrafficController : MonoBehaviour
{
	public Transform currentVehicle;
	public float DelayForFootPathTraffic = 5;
	public float distanceBWFootPathTrafficAndVehicle = 20;
	/// <summary>
	/// Built once in Start from DelayForFootPathTraffic. Changing that field later does not change
	/// the wait between passes.
	/// </summary>
	private WaitForSeconds trafficDelay;
	private Vector3 trafficDumyPath = new Vector3 (0, 0, 0);
	private WaitForSeconds moveDelay = new WaitForSeconds (0.15f);

	void Start ()
	{
		trafficDelay = new WaitForSeconds (DelayForFootPathTraffic);
		StartCoroutine (ManageVehicleTraffic ());
	}

	void Update ()
	{
		
	}

	IEnumerator ManageVehicleTraffic ()
	{
		foreach (Transform traffic in transform) {
			// Only vehicles farther than the set distance are moved. Vehicles close to the player
			// stay where they are.
			if (Vector3.Distance (traffic.position, currentVehicle.position) > distanceBWFootPathTrafficAndVehicle) {
				traffic.gameObject.SetActive (false);
				traffic.GetComponent<NavMeshAgent> ().enabled = false;
				// Gives 0 to 3, one case per quadrant. For example, case 3 adds to x and subtracts
				// from z.
				switch (Random.Range (0, 100000) % 4) {
				case 0:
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
				// The height was set to -100 just before, so this branch runs only if the
				// re-enabled object now sits above 0.
				if (traffic.position.y > 0) {
					traffic.GetComponent<NavMeshAgent> ().SetDestination (traffic.GetChild (0).position);
					// The car is turned to face its first child, which is also the point the agent
					// was just sent to.
					traffic.LookAt( traffic.GetChild (0));
				}
				// Waits 0.15 s after each moved vehicle, so they reappear one at a time.
				yield return moveDelay;
			}
		}

		yield return trafficDelay;
		// Starts the next pass after trafficDelay, so the check repeats while this component
		// lives.
		StartCoroutine (ManageVehicleTraffic ());
	}

	void LateUpdate ()
	{
		foreach (Transform traffic in transform) {
			// Each child moves 0.5 units per second along its own local axes. Children facing
			// different ways therefore drift in different directions.
			traffic.Translate (Vector3.one * 0.5f * Time.deltaTime);
		}
	}
}
