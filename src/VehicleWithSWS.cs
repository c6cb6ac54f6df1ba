/*
 * Drives a car along its SWS spline, starting from the path's start waypoint at speed 15. Touching
 * a Vehicle or VehicleTraffic collider pauses the car and its wheel animators. After the collider
 * leaves, a coroutine resumes it 5 to 15 seconds later, unless it was stopped again in between. If
 * a VehicleTraffic collider holds it for 5 seconds, the car jumps back to its start waypoint and
 * resumes at once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class VehicleWithSWS : MonoBehaviour
{
	SWS.splineMove mSplineMove;
	public float vehicleMaxSpeed = 10;
	public Transform[] wheels;
	private bool isVehicleStopped;
	private float stayTime;

	// Use this for initialization
	void Start ()
	{
		mSplineMove = GetComponent<SWS.splineMove> ();
		mSplineMove.speed = 15.0f;
		// Snaps the car onto its start waypoint so the spline begins where the car stands.
		transform.position = mSplineMove.pathContainer.GetComponent<SWS.PathManager> ().waypoints [mSplineMove.startPoint].position;
	}

	void WheelsMovements( bool isWheelMove)
	{
		foreach (Transform wheel in wheels) {
			// Wheel spin is shown by turning each wheel's Animator on or off.
			wheel.GetComponent<Animator> ().enabled = isWheelMove;
		}
	}

	void OnTriggerEnter(Collider collider)
	{
		//pause only whene vehicle get hit *OpposeeVehicle
		if (!isVehicleStopped) {
			if (collider.tag == "Vehicle" || collider.tag == "VehicleTraffic") {
				isVehicleStopped = true;
				mSplineMove.Pause (0);
				WheelsMovements (false);
				stayTime = 0;
			}
		}
	}

	void OnTriggerExit(Collider collider)
	{
		//resume only whene vehicle get hit *OpposeeVehicle
		if (isVehicleStopped) {
			if (collider.tag == "Vehicle" || collider.tag == "VehicleTraffic") {
				isVehicleStopped = false;
				// The car does not move off at once. The coroutine resumes it after a random
				// delay.
				StartCoroutine (VehicleStartAgain ());
				stayTime = 0;
			}
		}
	}

	void OnTriggerStay(Collider collider)
	{
		// While the car is not stopped, each stay call starts another resume coroutine.
		if (!isVehicleStopped) {
			StartCoroutine (VehicleStartAgain ());
		} else if (collider.tag == "VehicleTraffic") {

			// Counts seconds spent stopped against VehicleTraffic. It is zeroed on each enter and
			// exit. At 5 seconds the car is reset.
			stayTime += Time.deltaTime;
			if (stayTime >= 5.0f) {
				isVehicleStopped = false;
				ResetVehicleAgain ();
			}
		}
	}

	IEnumerator VehicleStartAgain()
	{
		yield return new WaitForSeconds(Random.Range(5.0f,15.0f));
		// Checked after the wait, so a car stopped again during the delay stays paused.
		if (!isVehicleStopped) {
			mSplineMove.Resume();
			WheelsMovements (true);
			//resume after delay
		}
	}

	void ResetVehicleAgain()
	{
		// Uses the same start-waypoint placement as Start, then resumes straight away with no
		// delay.
		transform.position = mSplineMove.pathContainer.GetComponent<SWS.PathManager>().waypoints[mSplineMove.startPoint].position;
		mSplineMove.Resume();
		WheelsMovements (true);
	}
}
