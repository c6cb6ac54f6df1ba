/*
 * A parking trigger that counts Vehicle-tagged colliders inside it. Timing starts once two or more
 * are in, and the stay time fills a HUD gauge. When the time reaches timeRequiredForParkingStay,
 * the lot completes. The camera goes to TPS, the minimap item is removed, the door-open button
 * shows, every box collider is destroyed and every child is hidden. MyCoroutine is told, then
 * boarding and alighting passengers start walking. IncreaseUpCounter and IncreaseDownCounter count
 * finished passengers. Once both counts match their arrays, CloseDoor shows the door-close button
 * and activates nextParkingLot.
 */
using UnityEngine;
using System.Collections;

public class ParkingController : MonoBehaviour
{
	public float timeRequiredForParkingStay = 5.0f;
	public GameObject nextParkingLot;
	public GameObject[] passengersUp;
	public GameObject[] passengersDown;

	/// <summary>
	/// The number of Vehicle-tagged colliders inside the trigger right now. It rises on enter and
	/// falls on exit.
	/// </summary>
	private int triggerCounter;
	private int upCounter;
	private int downCounter;
	/// <summary>
	/// Gates the timer. It is set when the count reaches two and cleared when the count drops below
	/// two or parking completes.
	/// </summary>
	private bool isVehicleStayInParking;
	private float currentStayTime;
	private HUD mHUD;
	public Collider myCollider;
	private MyCoroutine myCoroutine;
	/// <summary>
	/// Makes the MyCoroutine counter and reward step run at most once for this lot.
	/// </summary>
	private bool done;

	void OnEnable()
	{
	}

	void Start()
	{
		// Start looks up the HUD by tag. The exit and stay handlers repeat the lookup if this
		// reference is null.
		mHUD = GameObject.FindGameObjectWithTag ("HUD").GetComponent<HUD> ();
	}

	void Update()
	{
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Vehicle") {
			triggerCounter++;
			Debug.Log ("OnTriggerEnter Trigger Count..." + triggerCounter);
			transform.GetChild(2).gameObject.SetActive (false);
			// The timer is zeroed on every entry that leaves two or more inside. Leaving and
			// coming back restarts progress from 0.
			if (triggerCounter >= 2) {
				currentStayTime = 0;
				isVehicleStayInParking = true;
				Debug.Log ("isVehicleStayInParking...");
			}
		}
	}

	IEnumerator WheelCamTimeDely()
	{
		yield return new WaitForSeconds (1.0f);
		FindObjectOfType<RCC_Camera> ().cameraMode = RCC_Camera.CameraMode.TPS;
	}

	void OnTriggerExit(Collider other)
	{
		Debug.Log ("OnTriggerExit...");
		if (other.tag == "Vehicle") {

			triggerCounter--;
			// Dropping below two stops timing and empties the gauge, shown as 0 of 5.
			// currentStayTime itself is zeroed only on the next qualifying entry.
			if (triggerCounter < 2) {
				isVehicleStayInParking = false;
				if (mHUD != null) {
					mHUD.FilledParkingSprite (0, 5);
				} else {
					mHUD = GameObject.FindGameObjectWithTag ("HUD").GetComponent<HUD> ();
					mHUD.FilledParkingSprite (0, 5);
					Debug.Log ("mHUD.FilledParkingSprite (0, 5);...");
				}
			}
		}
	}

	void OnTriggerStay(Collider other)
	{
		Debug.Log ("OnTriggerStay...");
		if (isVehicleStayInParking) {
			if (other.tag == "Vehicle") {

				// This runs once per vehicle collider inside, each physics step, so each adds its
				// share and together they add one step's time.
				currentStayTime += Time.deltaTime / triggerCounter;
				if (mHUD != null) {
					mHUD.FilledParkingSprite (currentStayTime, timeRequiredForParkingStay);
				} else {
					mHUD = GameObject.FindGameObjectWithTag ("HUD").GetComponent<HUD> ();
					mHUD.FilledParkingSprite (currentStayTime, timeRequiredForParkingStay);
				}
				// The flag is cleared first. Other stay calls in the same step then skip this
				// block before the deferred Destroy of the colliders takes effect.
				if (currentStayTime >= timeRequiredForParkingStay) {
					isVehicleStayInParking = false;
					FindObjectOfType<RCC_Camera> ().cameraMode = RCC_Camera.CameraMode.TPS;
					GetComponent<bl_MiniMapItem> ().DestroyItem (true);
					mHUD.showDoorOpenBTN ();

					BoxCollider[] allBoxes = GetComponents<BoxCollider> ();
					foreach (BoxCollider current in allBoxes)
						Destroy (current);
					foreach (Transform child in transform)
						child.gameObject.SetActive (false);
					
					Debug.Log ("Parking Completed");
					myCoroutine = FindObjectOfType<MyCoroutine> ();
					if (myCoroutine != null) {
						myCoroutine.ParkingLotDisable ();
						if (!done) {
							// myCounter alternates between 0 and 1 over completed lots. The 1000
							// coins are added only on the branch that moves it from 1 back to 0,
							// so on every second completion.
							if (myCoroutine.myCounter == 0) {
								myCoroutine.myCounter = 1;
								Debug.Log ("My Random Function jahan generate nahin hona chahye");
								myCoroutine.MyRandomNumber (true); 	
							} else if (myCoroutine.myCounter == 1) {
								myCoroutine.myCounter = 0;
								Debug.Log ("My Random Function jahan generate ona chahye");
								myCoroutine.MyRandomNumber (false);
						
								GameContants.coinsInHand +=1000;
							}
							Debug.Log ("CoinsInHand: " + GameContants.coinsInHand);
							done = true;
						}
					}
					// The vehicle collider is passed as bus. Its grandparent is expected to hold
					// the Rigidbody and the VehicleController.
					StartPassengerWalkingIntoTheVehicle (other.transform);
				}
			}
		}
	}

	public void StartPassengerWalkingIntoTheVehicle( Transform bus)
	{
		// The body is made non-kinematic first. If there are passengers it is set kinematic again,
		// so it stays free only when both arrays are null or empty.
		bus.parent.parent.GetComponent <Rigidbody>().isKinematic = false;
		Debug.Log(" 1st isKinematic...");
		if (bus.parent.parent.GetComponent <VehicleController>()) {
			VehicleController mVehicle = bus.parent.parent.GetComponent <VehicleController>();
			// && binds before ||, so this holds when either array has at least one entry.
			if (passengersUp!=null && passengersUp.Length > 0 || (passengersDown!=null && passengersDown.Length > 0)) {

				bus.parent.parent.GetComponent<Rigidbody>().isKinematic = true;
				Debug.Log (" 1st isKinematic...");
				StartCoroutine (StartPassengerGoingInsideTheVehicle (mVehicle, bus));
				StartCoroutine (StartPassengerGoingOutsideTheVehicle (mVehicle, bus));
			} else if (nextParkingLot != null) {
				nextParkingLot.SetActive (true);
				gameObject.SetActive (false);
				Debug.Log ("****IntoTheVehicle This obj name: " + gameObject.name);
				CloseDoor();
			}
		} else {
			Debug.Log ("Vehicle Controller Not Found");
		}
	}

	IEnumerator StartPassengerGoingInsideTheVehicle(VehicleController vehicle, Transform bus)
	{
		// The boarding and alighting coroutines are both started at once and run side by side.
		// Each begins after this short wait.
		yield return new WaitForSeconds (0.0001f);
		if (passengersUp!=null && passengersUp.Length > 0) {
			vehicle.GetComponent<Rigidbody>().isKinematic = true;
			Debug.Log (" 2nd isKinematic...");
			// Every boarding passenger is switched to walking at once. The second loop then sends
			// them off one by one with random gaps of 0 to 2.5 seconds.
			for (int i = 0; i < passengersUp.Length; i++) {
				passengersUp [i].GetComponent<Animator> ().SetBool ("isIdle", false);
				passengersUp [i].GetComponent<Animator> ().SetTrigger ("MoveState");
				passengersUp [i].GetComponent<Animator> ().SetBool ("isWalking", true);
			}
			for (int i = 0; i < passengersUp.Length; i++) {
				passengersUp [i].transform.parent = bus;
				// Each call marks one of the vehicle's seat paths as taken, so every passenger
				// gets a different seat.
				passengersUp [i].GetComponent<SWS.splineMove> ().SetPath (vehicle.getInSideTheVehiclePath ());

				passengersUp [i].GetComponent<CapsuleCollider> ().enabled = false;
				Debug.Log (" 3rd isKinematic...");
				passengersUp [i].GetComponent<SWS.splineMove> ().enabled = true;
				passengersUp [i].GetComponent<Animator> ().SetBool ("isWalking", true);
				passengersUp [i].GetComponent<Animator> ().SetTrigger ("MoveState");
				passengersUp [i].GetComponent<Animator> ().SetBool ("isIdle", false);
				yield return new WaitForSeconds (Random.Range (0.0f, 2.5f));

			}
		}
	}

	IEnumerator StartPassengerGoingOutsideTheVehicle(VehicleController vehicle, Transform bus)
	{
		yield return new WaitForSeconds (0.0001f);
		Debug.Log ("Going Down From The Vehicle");
		if (passengersDown != null && passengersDown.Length > 0) {
			vehicle.GetComponent<Rigidbody>().isKinematic = true;
			for (int i = 0; i < passengersDown.Length; i++) {
				// Alighting passengers are reparented to the vehicle's parent, so they no longer
				// move with the bus. Their spline is played in reverse.
				passengersDown [i].transform.parent = vehicle.transform.parent;
				passengersDown [i].GetComponent<SWS.splineMove> ().reverse = true;
				passengersDown [i].GetComponent<SWS.splineMove> ().StartMove ();
				passengersDown [i].GetComponent<Animator> ().SetBool ("isWalking", true);
				passengersDown [i].GetComponent<Animator> ().SetTrigger ("MoveState");
				passengersDown [i].GetComponent<Animator> ().SetBool ("isSitting", false);
				yield return new WaitForSeconds (Random.Range (0.0f, 2.5f));
			}
		}
	}

	public void IncreaseUpCounter()
	{
		print ("IncreaseUpCounter");
		upCounter++;
		// Once every boarding passenger is counted, local rotations are zeroed. The door closes if
		// alighting is also done. An empty down array counts as done at once, since 0 equals
		// downCounter 0.
		if (upCounter == passengersUp.Length) {
			foreach (GameObject mPass in passengersUp) {
				mPass.transform.localEulerAngles = new Vector3 (0,0,0);
			}
			if (passengersDown != null) {
				if (passengersDown.Length == downCounter) {
					CloseDoor ();
				}
			} else {
				CloseDoor ();
			}
		}
	}

	public void IncreaseDownCounter()
	{
		print ("IncreaseDownCounter");
		downCounter++;
		// Mirrors IncreaseUpCounter. The door closes only when the boarding side has also finished
		// or passengersUp is null.
		if (downCounter == passengersDown.Length) {
			if (passengersUp != null) {
				if (passengersUp.Length == upCounter) {
					CloseDoor ();
				}
			} else {
				CloseDoor ();
			}
		}
	}

	private void CloseDoor()
	{
		print ("CloseDoor");
		// Uses mHUD, so it relies on the HUD having been found earlier.
		mHUD.showDoorCloseBTN ();
		if (nextParkingLot != null) {
			nextParkingLot.SetActive (true);
			gameObject.SetActive (false);
			Debug.Log ("****CloseDoor This obj name: " + gameObject.name);
		}
	}

}
