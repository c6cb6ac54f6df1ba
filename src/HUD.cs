/*
 * Runs the in-level interface: modal dialogs, level progression, the vehicle door and engine
 * buttons, and the settings toggles. Each show...WithDelay method sets
 * GameContants.currentGameState to Pause at once. showDialogWithDelay then waits, opens the shared
 * dialogPanel and calls the matching show method, which hides the other dialogs. gameResumed
 * closes them all and restores GamePlay. Scene changes write currentLevel or currentScene and then
 * load the Loading scene, which reads them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using RCC = RCC_Settings;

public class HUD : MonoBehaviour
{
	/// <summary>
	/// Every vehicle method here indexes this array by GameContants.currentVehicle, so its order
	/// must match the vehicle indices chosen in the menu.
	/// </summary>
	public RCC_CarControllerV3[] currentLemo;

	/// <summary>
	/// Selects which show method showDialogWithDelay calls once its wait ends.
	/// </summary>
	public enum Dialogs{
		Objective,
		Paused,
		Failed,
		Complete,
		RateUs
	}
	public Dialogs currentDialog;
	[Header("Dialog Status Value.Change this for showing when dialog appear")]
	[Header("Show Status on inspector")]
	public GameObject dialogPanel;
	public GameObject levelCompleteDialog;
	public GameObject levelFailedDialog;
	public GameObject levelPausedDialog;
    public GameObject levelObjectiveDialog;
    public GameObject rateUSDialog;

    [Header("for text show")]
    public Text objectiveTxt;
    public Text rateUsTxt;


	//Control Panel.....
	public GameObject pauseBTN;
	public GameObject startEngineBTN;
    public GameObject doorOpenBTN;
    public GameObject doorCloseBTN;
    public GameObject vehicleControlsPanel;
	public GameObject parkingCam;

	//Setting Panel.........
	public GameObject musicBTN;
	public GameObject music2BTN;
	public GameObject soundBTn;
	public GameObject sound2BTN;
	public GameObject steeringBTN;
	public GameObject accelerationBTN;
	public GameObject rightLeftBTN;
	public Image parkingSprite;


	/// <summary>
	/// Index 1 is used when the sound manager reports the channel on and index 0 when off; a toggle
	/// result is used as the index directly.
	/// </summary>
	public Sprite[] musicOfOnSprites;
	public Sprite[] soundOfOnSprites;


	/// <summary>
	/// Applies the saved control scheme and redraws both pairs of audio buttons from their current
	/// state without toggling; each of these calls also plays sound 0.
	/// </summary>
	void Start ()
	{

		Debug.Log("My current Vehicle is :"+GameContants.currentVehicle);

		SoundManager.Instance.PlayMusic (1);

		ChangeVehicleControls(GameContants.vehicleControls);
		MusicOnOffBTN (false);
		SoundOnOffBTN (false);
	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	/// <summary>
	/// Pause is written before the wait, so play is held during the delay as well as while the
	/// dialog is open; the other four show...WithDelay methods work the same way.
	/// </summary>
	public void showLevelObjectiveDialogWithDelay(float delay)
	{
		// Pause is set while a dialog is up; gameResumed sets it back to GamePlay.
		GameContants.currentGameState = (int) GameContants.GameStates.Pause;
		StartCoroutine(showDialogWithDelay(delay, Dialogs.Objective));
	}

	public void showLevelPausedDialogWithDelay(float delay)
	{
		SoundManager.Instance.PlaySound (0);

		GameContants.currentGameState = (int) GameContants.GameStates.Pause;
		StartCoroutine(showDialogWithDelay(delay, Dialogs.Paused));
	}

	public void showLevelFailedDialogWithDelay(float delay)
	{
		GameContants.currentGameState = (int) GameContants.GameStates.Pause;
		StartCoroutine(showDialogWithDelay(delay, Dialogs.Failed));
	}

	public void showLevelCompleteDialogWithDelay(float delay)
	{
		GameContants.currentGameState = (int) GameContants.GameStates.Pause;
		StartCoroutine(showDialogWithDelay(delay, Dialogs.Complete));
	}

	public void showLevelRateUsDialogWithDelay(float delay)
	{
		GameContants.currentGameState = (int) GameContants.GameStates.Pause;
		StartCoroutine(showDialogWithDelay(delay, Dialogs.RateUs));
	}

	/// <summary>
	/// WaitForSeconds counts scaled time, so the dialog appears only while Time.timeScale is above
	/// zero.
	/// </summary>
	IEnumerator showDialogWithDelay(float delay, Dialogs ID)
	{
		yield return new WaitForSeconds(delay);
		dialogPanel.SetActive (true);
		switch (ID) {
		case Dialogs.Objective:
			showLevelObjectiveDialog ();
			break;
		case Dialogs.Paused:
			showLevelPausedDialog ();
			break;
		case Dialogs.Failed:
			showLevelFailedDialog ();
			break;
		case Dialogs.Complete:
			showLevelCompleteDialog ();
			break;
		case Dialogs.RateUs:
			showLevelRateUsDialog ();
			break;
		}
	}


    /// <summary>
    /// Hides the other four dialogs so that only the objective shows; objectivesText needs an entry
    /// for every level index.
    /// </summary>
    public void showLevelObjectiveDialog()
	{
		levelFailedDialog.SetActive (false);
		levelCompleteDialog.SetActive (false);
		levelPausedDialog.SetActive (false);
        rateUSDialog.SetActive(false);

        objectiveTxt.text = GameContants.objectivesText[GameContants.currentLevel];
        levelObjectiveDialog.SetActive (true);
	}

	public void showLevelPausedDialog()
	{
		AdsManager.Instance.showInterstitialAdsInCounter ();

		levelFailedDialog.SetActive (false);
		levelCompleteDialog.SetActive (false);
        levelObjectiveDialog.SetActive(false);
        rateUSDialog.SetActive(false);
        levelPausedDialog.SetActive (true);
	}

	public void showLevelFailedDialog()
	{
		AdsManager.Instance.showInterstitialAdsInCounter ();

		levelPausedDialog.SetActive (false);
		levelCompleteDialog.SetActive (false);
        levelObjectiveDialog.SetActive(false);
        rateUSDialog.SetActive(false);
        levelFailedDialog.SetActive (true);
	}

	public void showLevelCompleteDialog()
	{
		AdsManager.Instance.showInterstitialAdsInCounter ();

		levelPausedDialog.SetActive (false);
		levelFailedDialog.SetActive (false);
        levelObjectiveDialog.SetActive(false);
        rateUSDialog.SetActive(false);
        // Rewards only progress past the highest unlocked level, below level 9. With UnlockedLevel
        // 3 and currentLevel 3, UnlockedLevel becomes 4, coins rise by 500 and both values are
        // saved. Replaying level 1 or finishing level 9 changes nothing.
        if(GameContants.currentLevel>=GameContants.UnlockedLevel 
           && GameContants.currentLevel<9)
		{
			GameContants.UnlockedLevel++;
			GameContants.coinsInHand += 500;
			PlayerPrefs.SetInt (""+GameContants.PlayPrefNames.COINS_IN_HAND, GameContants.coinsInHand);
			PlayerPrefs.SetInt (""+GameContants.PlayPrefNames.UNLOCK_LEVEL,GameContants.UnlockedLevel);
			PlayerPrefs.Save ();
		}
		levelCompleteDialog.SetActive (true);

		// Level 2 also opens the rate dialog, which leaves the complete dialog active beneath it.
		if(GameContants.currentLevel==2)
		{
			showLevelRateUsDialog ();
		}
	}

    /// <summary>
    /// Hides no other dialog and leaves the panel alone, so this dialog stacks on whatever is
    /// already open.
    /// </summary>
    public void showLevelRateUsDialog()
    {
        rateUsTxt.text = GameContants.rateUsText;
        rateUSDialog.SetActive(true);
    }
	/// <summary>
	/// Closes every dialog and the shared panel and sets game state back to GamePlay.
	/// </summary>
	public void gameResumed()
	{
		SoundManager.Instance.PlaySound (0);

		GameContants.currentGameState = (int) GameContants.GameStates.GamePlay;
		levelPausedDialog.SetActive (false);
		levelFailedDialog.SetActive (false);
        levelObjectiveDialog.SetActive(false);
        rateUSDialog.SetActive(false);
        levelCompleteDialog.SetActive (false);
		dialogPanel.SetActive (false);

	}

	/// <summary>
	/// currentLevel and currentScene are left unchanged, so the same level loads again.
	/// </summary>
	public void gameRestart()
	{
		SoundManager.Instance.PlaySound (0);

		// The loading scene loads whatever GameContants.currentScene points to.
		SceneManager.LoadScene ((int) GameContants.SceneNames.Loading);
	}

	public void showHomeScreen()
	{
		SoundManager.Instance.PlaySound (0);

		// The main menu is chosen here, so the loading scene takes the player back to it.
		GameContants.currentScene = (int) GameContants.SceneNames.MainMenu;
		SceneManager.LoadScene ((int) GameContants.SceneNames.Loading);
	}

	/// <summary>
	/// Below level 9 the level number rises and currentScene is kept, so level 4 reloads as level
	/// 5; at level 9 the player goes to the main menu instead.
	/// </summary>
	public void showNextLevel()
	{
		SoundManager.Instance.PlaySound (0);

		if (GameContants.currentLevel < 9) {
			GameContants.currentLevel = GameContants.currentLevel + 1;

		} else {
			GameContants.currentScene = (int) GameContants.SceneNames.MainMenu;
		}
		SceneManager.LoadScene ((int) GameContants.SceneNames.Loading);

	}

	/// <summary>
	/// Hides only the given object; dialogPanel and the Pause state stay as they were.
	/// </summary>
	public void CloseCurrentDialog(GameObject currentDialog)
	{
		SoundManager.Instance.PlaySound (0);

		currentDialog.SetActive (false);
	}

	/// <summary>
	/// Sound 0 plays twice, once here and once inside CloseCurrentDialog, before the fixed store
	/// address is opened.
	/// </summary>
	public void RateUs(GameObject currentDialog)
	{
		SoundManager.Instance.PlaySound (0);

		CloseCurrentDialog (currentDialog);
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=com.example.limodriver");
	}



	/// <summary>
	/// The fill is val divided by maxVal, so val 3 with maxVal 4 gives 0.75; a val of zero or below
	/// hides the sprite instead.
	/// </summary>
	public void FilledParkingSprite(float val,float maxVal)
	{
		if (val > 0) {
			parkingSprite.gameObject.SetActive(true);
			parkingSprite.fillAmount = val/maxVal;		
		} else {
			parkingSprite.gameObject.SetActive(false);
		}
    }
    #region Vehicle Control Panel
    /// <summary>
    /// The rigidbody turns kinematic, the handbrake is pressed through the RCC_MobileButtons on
    /// this same GameObject, the doors open and the parking camera replaces the driving controls.
    /// showDoorCloseBTN undoes this and clears isKinematic last, after the doors close.
    /// </summary>
    public void showDoorOpenBTN()
	{
		SoundManager.Instance.PlaySound (3);

		parkingSprite.gameObject.SetActive (false);
		currentLemo[GameContants.currentVehicle].GetComponent<Rigidbody> ().isKinematic = true;
		GetComponent<RCC_MobileButtons> ().handBrakePressed ();
		currentLemo [GameContants.currentVehicle].GetComponent<VehicleController> ().OpenDoors ();
		vehicleControlsPanel.SetActive (false);
		parkingCam.SetActive (true);
	}
	public void showDoorCloseBTN()
	{
		SoundManager.Instance.PlaySound (4);

		GetComponent<RCC_MobileButtons> ().handBrakeReleased ();
		currentLemo [GameContants.currentVehicle].GetComponent<VehicleController> ().CloseDoors ();
		vehicleControlsPanel.SetActive (true);
		parkingCam.SetActive (false);
		currentLemo[GameContants.currentVehicle].GetComponent<Rigidbody> ().isKinematic = false;
	}

    /// <summary>
    /// The controller is enabled before its StartEngine coroutine starts; the coroutine runs on
    /// this HUD, so it stops if this GameObject is deactivated or destroyed.
    /// </summary>
    public void StartVehicleEngine()
    {
        SoundManager.Instance.PlaySound(0);
        currentLemo[GameContants.currentVehicle].enabled = true;
        StartCoroutine(currentLemo[GameContants.currentVehicle].StartEngine());
        pauseBTN.SetActive(true);
        startEngineBTN.SetActive(false);
        vehicleControlsPanel.SetActive(true);
    }
    #endregion

    #region Setting panel
    /// <summary>
    /// True toggles music and uses the returned value as the sprite index. False only reads
    /// isMusicOnOff. Both music buttons get the same sprite in every branch.
    /// </summary>
    public void MusicOnOffBTN(bool isToggleRequrired)
    {
        SoundManager.Instance.PlaySound(0);

        // TOGGLE MUSIC VOLUM....
        int spriteIndex = isToggleRequrired ? 
            SoundManager.Instance.ToggleMusicVolum() :-1;
		if (spriteIndex >= 0)
        {
			musicBTN.GetComponent<Image>().sprite = musicOfOnSprites[spriteIndex];
			music2BTN.GetComponent<Image>().sprite = musicOfOnSprites[spriteIndex];

        }
        else if (spriteIndex == -1)

        {
			musicBTN.GetComponent<Image> ().sprite = musicOfOnSprites [SoundManager.Instance.isMusicOnOff () ? 1 : 0];
			music2BTN.GetComponent<Image> ().sprite = musicOfOnSprites [SoundManager.Instance.isMusicOnOff () ? 1 : 0];
		}
        else
        {
			musicBTN.GetComponent<Image>().sprite = musicOfOnSprites[spriteIndex];
			music2BTN.GetComponent<Image>().sprite = musicOfOnSprites[spriteIndex];
		}
	}

    /// <summary>
    /// Same pattern as MusicOnOffBTN, for the sound channel and both sound buttons.
    /// </summary>
    public void SoundOnOffBTN(bool isToggleRequrired)
    {
        SoundManager.Instance.PlaySound(0);

        //TOGGLE SOUND VOLUM.....
        int spriteIndex = isToggleRequrired ? 
            SoundManager.Instance.ToggleSoundVolum() :-1;
		if (spriteIndex >= 0)
        {
			soundBTn.GetComponent<Image>().sprite = soundOfOnSprites[spriteIndex];
			sound2BTN.GetComponent<Image>().sprite = soundOfOnSprites[spriteIndex];

        }
        else if (spriteIndex == -1)
        {
			soundBTn.GetComponent<Image> ().sprite = soundOfOnSprites [SoundManager.Instance.isSoundOnOff () ? 1 : 0];
			sound2BTN.GetComponent<Image> ().sprite = soundOfOnSprites [SoundManager.Instance.isSoundOnOff () ? 1 : 0];

		}
        else
        {
			soundBTn.GetComponent<Image>().sprite = soundOfOnSprites[spriteIndex];
			sound2BTN.GetComponent<Image>().sprite = soundOfOnSprites[spriteIndex];
		}

	}

	/// <summary>
	/// Stores the choice, which Start reads back, and sets the RCC steering flags: 0 steering
	/// wheel, 1 accelerometer, 2 neither. The first child image is disabled on steeringBTN,
	/// accelerationBTN or rightLeftBTN for 0, 1 or 2, and enabled on the other two. Any other ID
	/// changes only the stored value.
	/// </summary>
	public void ChangeVehicleControls (int controlID)
	{
		SoundManager.Instance.PlaySound (0);

		GameContants.vehicleControls = controlID;
		switch (controlID) {

		case 0:
			RCC.Instance.useSteeringWheelForSteering = true;
			RCC.instance.useAccelerometerForSteering = false;

			steeringBTN.transform.GetChild(0).GetComponent<Image>().enabled = false;
			accelerationBTN.transform.GetChild(0).GetComponent<Image>().enabled = true;
			rightLeftBTN.transform.GetChild(0).GetComponent<Image>().enabled = true;

			break;

		case 1:
			RCC_Settings.instance.useAccelerometerForSteering = true;		
			RCC.Instance.useSteeringWheelForSteering = false;

			steeringBTN.transform.GetChild(0).GetComponent<Image>().enabled = true;
			accelerationBTN.transform.GetChild(0).GetComponent<Image>().enabled = false;
			rightLeftBTN.transform.GetChild(0).GetComponent<Image>().enabled = true;

			break;

		case 2:
			RCC.instance.useAccelerometerForSteering = false;
			RCC.Instance.useSteeringWheelForSteering = false;

			steeringBTN.transform.GetChild(0).GetComponent<Image>().enabled = true;
			accelerationBTN.transform.GetChild(0).GetComponent<Image>().enabled = true;
			rightLeftBTN.transform.GetChild(0).GetComponent<Image>().enabled = false;

			break;
		}
	}

    #endregion

    public void MyVehicleControlsPanel()
    {
        showDoorCloseBTN();
    }
}
