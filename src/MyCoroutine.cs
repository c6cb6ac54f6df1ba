/*
 * Runs the job loop, where randomNumber picks a job with its delay, message and parking spot.
 * Start shows the banner and schedules opening job 11; MyInvoke turns the job into a delayed
 * PopUp, which fills the message, spawns that job's spot and pauses the game by setting timeScale
 * to 0 until PopUpHide sets it back to 1. MyRandomNumber draws the next job from 2 to 4 without
 * repeats in a round, and ParkingLotDisable, for jobs 2 to 4, hides the spot and opens that job's
 * conversation. The Disable and InvokeDisable methods hide character pairs and record the last one
 * in myCharacters, which ActiveMyCharacters reads to re-show its second object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class MyCoroutine : MonoBehaviour 
{
	public int myCounter;
	int i;
	public GameObject objPopUp;

	int counter;
	public int randomNumber;
	public Text myPopUpText;
	public GameObject arrow;
	/// <summary>
	/// Jobs 2 to 4 already drawn in the current round; MyRandomNumber clears it once it holds
	/// three.
	/// </summary>
	public List<int> randomNumbersList;
	public GameObject[] parkingLot;
	GameObject spawnedParkingLot;
	int previous;
	public bool[] myRandomList = new bool[10];
	bool checkRandom;
	/// <summary>
	/// Index n-1 is the message for job n, so job 11 uses the last entry.
	/// </summary>
	string[] strPopUp= new string[]{
		"Hi Mack, \nSome passenger want to go somewhere, Pleas drop them to the destination.\nThanks", 
		"Hi Mack, \nYou have a call from Jhon, we are sending his location, reach to the Jhon and Drop him, his desire location.",
		"Hi Mack, \nYou have a call from Lea, we are sending her location, reach to the Lea and Drop her to the desire location.",
		"Hi Mack, \nYou have a call from Jany, we are sending her location, reach to the Jany and Drop her to the desire location.",
		"Hi Mack, \nThis is your Fifth task, bla bla blaa...",	
		"Hi Mack, \nThis is your Sixth task, bla bla blaa...",	
		"Hi Mack, \nThis is your Seventh task, bla bla blaa...",	
		"Hi Mack, \nThis is your Eigth task, bla bla blaa...",	
		"Hi Mack, \nThis is your Nineth task, bla bla blaa...",	
		"Hi Mack, \nThis is your Tenth task, bla bla blaa...",
		"Hi Mack, \nSome passenger want to go somewhere, Pleas drop them to the destination.\nThanks"
	};
	public GameObject final_1;
	public GameObject final_2;
	public GameObject objConversation;
	public GameObject lea_1;
	public GameObject lea_2;
	public GameObject objConversationLea;
	public GameObject jany_1;
	public GameObject jany_2;
	public GameObject objConversationJany;
	bool disable;
	public GameObject switchConversation;
	int myCharacters;
  public GameObject changeVehicleDialog;
  public GameObject resumeBTN;
	/// <summary>
	/// Shared by all three conversation methods; it alternates which dialog the next call shows.
	/// </summary>
	bool switchConversationDialog;
	
  // Use this for initialization
  void Start () 
	{
    AdsManager.Instance.showAdmobBannerView();

    arrow.SetActive(true);
    // Job 11 is the opening job, and MyInvoke schedules its pop-up 10 seconds in.
    randomNumber = 11;
		MyInvoke ();
	}

	/// <summary>
	/// Waits 0.03 seconds of scaled time, then shows the pop-up for the current job.
	/// </summary>
	IEnumerator PopUpTest() {
		print ("test case "+Time.timeScale+" time.deltatime "+Time.deltaTime);
		yield return new WaitForSeconds (0.03f);
		PopUp ();
	}

	public void PopUp()
	{
    // Clears the text because each case appends its message with +=.
    myPopUpText = objPopUp.gameObject.GetComponentInChildren<Text>();
    myPopUpText.text = null;

    Debug.Log ("my coroutine is calling... Random Num "+randomNumber);
		// Pauses the game until PopUpHide restores timeScale to 1.
		Time.timeScale = 0.0f;
		switch (randomNumber) 
		{
			case 1:
				myPopUpText.text += strPopUp [0];
				Debug.Log ("Parking Lot Name" + parkingLot [0].name);
				// Spawns a copy at the template's own position, and spawnedParkingLot keeps only the
				// latest copy for ParkingLotDisable.
				spawnedParkingLot = Instantiate (parkingLot [0], parkingLot [0].transform.position, Quaternion.identity);
				spawnedParkingLot.SetActive (true);
				break;
			case 2:
				myPopUpText.text += strPopUp [1];
				spawnedParkingLot = Instantiate (parkingLot [1], parkingLot [1].transform.position, Quaternion.identity);
				spawnedParkingLot.SetActive (true);
				// Job 2 also shows final_1; jobs 3 and 4 show lea_1 and jany_1 in the same way.
				final_1.SetActive (true);
				Debug.Log ("My GameObject nam is: "+spawnedParkingLot.name);
				break;
			case 3:
				myPopUpText.text += strPopUp [2];
				spawnedParkingLot = Instantiate (parkingLot [2], parkingLot [2].transform.position, Quaternion.identity);
				spawnedParkingLot.SetActive (true);
				lea_1.SetActive (true);
				Debug.Log ("My GameObject nam is: "+spawnedParkingLot.name);
				break;
			case 4:
				myPopUpText.text += strPopUp [3];
				spawnedParkingLot = Instantiate (parkingLot [3], parkingLot [3].transform.position, Quaternion.identity);
				spawnedParkingLot.SetActive (true);
				jany_1.SetActive (true);
				break;
			case 5:
				myPopUpText.text += strPopUp [4];
				spawnedParkingLot = Instantiate (parkingLot [4], parkingLot [4].transform.position, Quaternion.identity);
				spawnedParkingLot.SetActive (true);
				break;
			case 6:
				myPopUpText.text += strPopUp [5];
				spawnedParkingLot = Instantiate (parkingLot [5], parkingLot [5].transform.position, Quaternion.identity);
				spawnedParkingLot.SetActive (true);
				break;
			case 7:
				myPopUpText.text += strPopUp [6];
				spawnedParkingLot = Instantiate (parkingLot [6], parkingLot [6].transform.position, Quaternion.identity);
				spawnedParkingLot.SetActive (true);
				break;
			case 8:
				myPopUpText.text += strPopUp [7];
				spawnedParkingLot = Instantiate (parkingLot [7], parkingLot [7].transform.position, Quaternion.identity);
				spawnedParkingLot.SetActive (true);
				break;
			case 9:
				myPopUpText.text += strPopUp [8];
				spawnedParkingLot = Instantiate (parkingLot [8], parkingLot [8].transform.position, Quaternion.identity);
				spawnedParkingLot.SetActive (true);
				break;
			case 10:
				myPopUpText.text += strPopUp [9];
				spawnedParkingLot = Instantiate (parkingLot [9], parkingLot [9].transform.position, Quaternion.identity);
				spawnedParkingLot.SetActive (true);
				break;
			case 11:
			Debug.Log ("In game start");
				myPopUpText.text += strPopUp [10];
				spawnedParkingLot = Instantiate (parkingLot [10], parkingLot [10].transform.position, Quaternion.identity);
				spawnedParkingLot.SetActive (true);
				break;
			default:				
				break;
		}
		// Shown for every job number, even one that matched no case and left the text empty.
		objPopUp.SetActive (true);
	}

	public void PopUpHide()
	{
		Debug.Log ("PopUp Hide...");
		// Undoes the pause set by PopUp and the conversation methods, and closes every dialog they
		// open.
		Time.timeScale = 1.0f;
		objPopUp.SetActive (false);
		objConversation.SetActive (false);
		objConversationLea.SetActive (false);
		objConversationJany.SetActive (false);
		switchConversation.SetActive (false);
	}

	void Update()
	{
	}
	public void MyRandomNumber(bool destination = false)
	{
		// When destination is true, nothing happens.
		if(destination == false)
			{
			Debug.Log ("Random Number Generate ho raha hai :P");
			counter = 0;
			// The int overload excludes the max, so this draws 2, 3 or 4.
			randomNumber = Random.Range (2,5);
			// A repeat retries by recursion. Example: with the list {2, 3}, a roll of 2 retries,
			// and a roll of 4 is added and schedules a 40 second pop-up. Once all three are in the
			// list, the next repeat clears it and shows the change-vehicle dialog with the resume
			// button hidden, starting a new round.
			if (randomNumbersList.Contains(randomNumber)) 
			{
				if (randomNumbersList.Count >= 3) 
				{
					randomNumbersList.Clear ();
					changeVehicleDialog.SetActive(true);
					resumeBTN.SetActive(false);
				}
				MyRandomNumber (false);
			}
			else 
			{
				randomNumbersList.Add (randomNumber);
				MyInvoke ();
			}
		}
        
	}
	public void MyInvoke()
	{
		Debug.Log("In my invoke and randomNum val is :"+randomNumber);

		// Maps job to delay in seconds: 1 and 11 wait 10, 2 to 4 wait 20, 30 and 40, and 5 to 10
		// wait 16 to 36 in steps of 4. Invoke counts scaled time, so the wait does not pass while
		// timeScale is 0.
		switch(randomNumber)
		{
			case 1:
			Debug.Log("In MyINVOKE Switch Statement 1");

			checkRandom = true;
			Invoke ("PopUp", 10);
			break;
			case 2:
			Debug.Log("In MyINVOKE Switch Statement 2");

			checkRandom = true;
			Invoke ("PopUp", 20);
			break;
			case 3:
			Debug.Log("In MyINVOKE  Switch Statement 3");

			checkRandom = true;
			Invoke ("PopUp", 30);
			break;
			case 4:
			Debug.Log("In MyINVOKE  Switch Statement 4");

			checkRandom = true;
			Invoke ("PopUp", 40);
			break;
			case 5:
			Invoke ("PopUp", 16);
			break;
			case 6:
			Invoke ("PopUp", 20);
			break;
			case 7:
			Invoke ("PopUp", 24);
			break;
			case 8:
			Invoke ("PopUp", 28);
			break;
			case 9:
			Invoke ("PopUp", 32);
			break;
			case 10:
			Invoke ("PopUp", 36);
			break;
			case 11:
			checkRandom = true;
			Invoke ("PopUp", 10);
			break;

		}
	}
	public void MyDelay()
	{
		// Only clears checkRandom; MyInvoke and ParkingLotDisable set it back to true.
		checkRandom = false;
	}
	public void ParkingLotDisable()
	{
		// A spawned spot with a job outside 1 to 4 and 11 returns here. When spawnedParkingLot is
		// still null it falls through to the branches below.
		if (spawnedParkingLot != null && randomNumber!=11 && randomNumber !=1 && randomNumber != 2 && randomNumber != 3 && randomNumber != 4 ) 
		{
			return;
		}
		else
		{
			// Job 1 only sets checkRandom and leaves its spot showing.
			if (randomNumber == 1)
			{
				checkRandom = true;
				return;
			}
			else if (randomNumber == 2)
			{
				// Jobs 2 to 4 hide the spot and open their conversation 2 seconds later; job 11
				// returns without change.
				spawnedParkingLot.SetActive (false);
				Invoke ("Conversation", 2f);
				checkRandom = true;
				return;
			}
			else if (randomNumber == 3)
			{
				spawnedParkingLot.SetActive (false);
				Invoke ("ConversationLea", 2f);
				checkRandom = true;
				return;
			}
			else if (randomNumber == 4)
			{
				spawnedParkingLot.SetActive (false);
				Invoke ("ConversationJany", 2f);
				checkRandom = true;
				return;
			}
			else if (randomNumber == 11) 
			{
				return;
			}
			
		}

	}

	public void Conversation()
	{
		Time.timeScale = 0.0f;
		// The first call shows this conversation; the next call from any of the three shows
		// switchConversation instead and resets the flag.
		if (switchConversationDialog == false) 
		{
			Debug.Log ("Dialog");
			objConversation.SetActive (true);
			switchConversationDialog = true;
		} 
		else 
		{
			switchConversation.SetActive (true);
			switchConversationDialog = false;
		}
		print ("OOOO:::::objConversation.SetActive (true);");
	}
	public void ConversationLea()
	{
	Time.timeScale = 0.0f;
		if (switchConversationDialog == false) {
			objConversationLea.SetActive (true);
			switchConversationDialog = true;
		} 
		else 
		{
			switchConversation.SetActive (true);
			switchConversationDialog = false;
		}
		print ("OOOO:::::objConversation.SetActive (true);");
	}
	public void ConversationJany()
	{
    Time.timeScale = 0.0f;
    if (switchConversationDialog == false) {
			objConversationJany.SetActive (true);
			switchConversationDialog = true;
		} 
		else 
		{
			switchConversation.SetActive (true);
			switchConversationDialog = false;
		}
		print ("OOOO:::::objConversation.SetActive (true);");
	}
	public void InvokeDisableFinal_1()
	{
		// Each InvokeDisable method hides its pair 5 seconds later.
		Invoke ("DisableFinal_1", 5);
	}
	public void InvokeDisableLea_1()
	{
		Invoke ("DisableLea_1", 5);
	}
	public void InvokeDisableJany_1()
	{
		Invoke ("DisableJany_1", 5);
	}
	public void DisableFinal_1()
	{
		final_1.SetActive (false);
		final_2.SetActive (false);
		// Records which pair was hidden so ActiveMyCharacters can re-show its second object.
		myCharacters = 1;
	}
	public void DisableLea_1()
	{
		lea_1.SetActive (false);
		lea_2.SetActive (false);
		myCharacters = 2;
	}
	public void DisableJany_1()
	{
		jany_1.SetActive (false);
		jany_2.SetActive (false);
		myCharacters = 3;
	}
	public void ActiveMyCharacters()
	{
		// Values 1, 2 and 3 restore final_2, lea_2 and jany_2; 0, before any pair is hidden, does
		// nothing.
		if (myCharacters == 1) 
		{
			final_2.SetActive (true);
		} 
		else if (myCharacters == 2) 
		{
			lea_2.SetActive (true);
		} 
		else if (myCharacters == 3)
		{
			jany_2.SetActive (true);
		}
	}
	public void DisableArrow()
	{
		arrow.SetActive (false);
	}
  /// <summary>
  /// Closes the dialog that MyRandomNumber opens when a round of jobs ends.
  /// </summary>
  public void DisableChangeVehicle()
  {
    changeVehicleDialog.SetActive(false);
  }
	
}
