/*
 * Runs the main menu. It reads saved progress into GameContants once per session, lets the player
 * browse levels and vehicles, buy locked vehicles with coins and set audio and controls, then
 * starts play. The chosen level and vehicle stay in static GameContants fields that HUD and
 * LevelLoader read after the Loading scene brings up GamePlay. BackKeyPressed, reached through
 * Escape, closes screens in a fixed order.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using RCC = RCC_Settings;

public class MainMenus : MonoBehaviour
{
	public GameObject mainMenu;
	public GameObject levelSelectionMenu;
	public GameObject vehicleSelectionMenu;
    public GameObject settingMenu;
    public GameObject commonBG;

    /// <summary>
    /// Child 0 shows the level picture, child 1 the level label and child 2 the lock overlay, as
    /// used by showLevel.
    /// </summary>
    public GameObject levels;
	public GameObject vehicleLock;

	public Sprite[] vehiclesSprites;
	public string[] vehiclesNames;
	public Sprite[] levelSprites;
	public Sprite[] levelImageSprites;

	public Image vehicleImage;
	public Text vehicleName;
	public Text cointInHandTxt;
	public Text coinsRequiredForBuyVehicle;



    //Sound and music BTN...
    public GameObject musicBTN;
	public GameObject soundBTN;
	public GameObject steeringBTN;
	public GameObject accelerationBTN;
	public GameObject rightLeftBTN;
	public Sprite[] soundOfOnSprites;
	public Sprite[] musicOfOnSprites;

	//change Camera view.............
	bool is2DMenu = true;



	void Start ()
    {
		mainMenu.SetActive (true);
      
		// The static flag limits the PlayerPrefs read to the first menu visit; later visits show
		// an interstitial ad instead.
		if (!GameContants.isPrefInitialized) {
                   
			GameContants.isPrefInitialized = true;

			GameContants.UnlockedLevel = PlayerPrefs.GetInt ("" + GameContants.PlayPrefNames.UNLOCK_LEVEL, 0);
		
			// The loop starts at 1, so vehicle 0 keeps whatever status GameContants gives it. Each
			// key is the level key's text with the vehicle index appended, the same key
			// SelectVehicle writes on purchase.
			for (int a = 1; a < GameContants.Total_Vehicles; a++) { //Enable for 3rd Vehicle
				GameContants.UnlockedVehiclesStatus [a] = PlayerPrefs.GetInt ("" + GameContants.PlayPrefNames.UNLOCK_LEVEL + a, 0) == 0 ? false : true;
			}
            Debug.Log("CL:"+GameContants.UnlockedLevel);
			GameContants.coinsInHand = PlayerPrefs.GetInt ("" + GameContants.PlayPrefNames.COINS_IN_HAND, GameContants.Default_Coins_In_Hand);

			// The coin text is filled only on this first visit; PlayGame refreshes it later.
			cointInHandTxt.text = ""+GameContants.coinsInHand;
			PlayerPrefs.Save ();
		}

		else
		{
			AdsManager.Instance.showChartBoostInterstitial();
		}

		// Each menu start moves the browsed level to the highest unlocked one.
		GameContants.currentLevel = GameContants.UnlockedLevel;
		levels.transform.GetChild(1).GetComponent<Image>().sprite = levelSprites[GameContants.currentLevel];

		SoundManager.Instance.PlayMusic (0);
		transform.GetChild(0).gameObject.SetActive(true);

		ChangeVehicleControls(GameContants.vehicleControls);

		SwitchMenuMode ();
	}



	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			BackKeyPressed ();
		}
	}


	//OnClicks....


	public void PlayGame ()
	{
		SoundManager.Instance.PlaySound (0);

		cointInHandTxt.text = "" + GameContants.coinsInHand;
		vehicleSelectionMenu.SetActive (true);
		mainMenu.SetActive (false);
	}

	public void NextLevel ()
	{
		SoundManager.Instance.PlaySound (0);

		// Wraps forward: from index Total_Levels - 1 it returns to 0.
		if (GameContants.currentLevel + 1 < GameContants.Total_Levels) {
			GameContants.currentLevel = GameContants.currentLevel + 1;

		} else {
			GameContants.currentLevel = 0;
		}
		showLevel ();
	}

	public void PrevLevel ()
	{

		SoundManager.Instance.PlaySound (0);

		// Wraps backward from 0 to level 9.
		if (GameContants.currentLevel - 1 < 0) {

			GameContants.currentLevel = 9;

		} else {

			GameContants.currentLevel = GameContants.currentLevel - 1;
		}
		showLevel ();

	}

	/// <summary>
	/// A locked level falls back to the highest unlocked one, so with UnlockedLevel 2, choosing
	/// level 5 selects level 2.
	/// </summary>
	public void SelectLevel ()
	{
		SoundManager.Instance.PlaySound (0);


		if (GameContants.currentLevel > GameContants.UnlockedLevel) {

			GameContants.currentLevel = GameContants.UnlockedLevel;
		}





		if (!GameContants.UnlockedVehiclesStatus [GameContants.currentVehicle]) {
			vehicleLock.SetActive (true);
		} else {
			vehicleLock.SetActive (false);
		}

		vehicleSelectionMenu.SetActive (true);
	}


	/// <summary>
	/// The lock overlay shows for levels above UnlockedLevel; both sprite arrays need an entry for
	/// every index NextLevel and PrevLevel reach.
	/// </summary>
	private void showLevel ()
	{
		SoundManager.Instance.PlaySound (0);

		levels.transform.GetChild(2).gameObject.SetActive(false);
		if (GameContants.currentLevel > GameContants.UnlockedLevel)
		{
			levels.transform.GetChild(2).gameObject.SetActive(true);
		}

		levels.transform.GetChild(0).GetComponent<Image>().sprite = levelImageSprites[GameContants.currentLevel];
		levels.transform.GetChild(1).GetComponent<Image>().sprite = levelSprites[GameContants.currentLevel];

	}

	/// <summary>
	/// An owned vehicle starts play. A locked one is bought if coins allow, and a second press is
	/// then needed to start; with too few coins nothing happens.
	/// </summary>
	public void SelectVehicle ()
	{

		SoundManager.Instance.PlaySound (0);

		// An owned vehicle starts the game: GamePlay is loaded through the loading scene.
		if (GameContants.UnlockedVehiclesStatus [GameContants.currentVehicle]) {
			GameContants.currentScene = (int) GameContants.SceneNames.GamePlay;
			SceneManager.LoadScene ((int) GameContants.SceneNames.Loading);
		} else {

			// Prices are text with thousands commas, so "1,500" becomes 1500; int.Parse throws if
			// anything but digits remains.
			int vehiclePrice = int.Parse (GameContants.vehiclePrices [GameContants.currentVehicle].Replace (",", ""));

			if (vehiclePrice <= GameContants.coinsInHand) {

				GameContants.coinsInHand -= vehiclePrice;

				//Save Cars....
				PlayerPrefs.SetInt ("" + GameContants.PlayPrefNames.COINS_IN_HAND, GameContants.coinsInHand);
				// Coins and the unlock flag are saved before the in-memory status changes.
				PlayerPrefs.SetInt ("" + GameContants.PlayPrefNames.UNLOCK_LEVEL + GameContants.currentVehicle, 1);
				PlayerPrefs.Save ();

				GameContants.UnlockedVehiclesStatus [GameContants.currentVehicle] = true;


				cointInHandTxt.text = "" + GameContants.coinsInHand;

				vehicleLock.SetActive (false);
				coinsRequiredForBuyVehicle.transform.parent.gameObject.SetActive (false);
			}
		}
	}

	public void MoreGames ()
	{
		SoundManager.Instance.PlaySound (0);
		Application.OpenURL (GameContants.MoreGames);
	}

	public void RateUs ()
	{
		SoundManager.Instance.PlaySound (0);
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=com.example.limodriver");
	}



	/// <summary>
	/// Acts like the back key, so the game quits only when settings are closed and the main menu is
	/// active; sound 0 plays twice.
	/// </summary>
	public void ExistGame ()
	{
		SoundManager.Instance.PlaySound (0);
		BackKeyPressed ();
	}

	/// <summary>
	/// Settings close first. Then an active main menu quits the app, level selection returns to the
	/// main menu after an interstitial, and vehicle selection returns to the main menu.
	/// </summary>
	public void BackKeyPressed ()
	{
		SoundManager.Instance.PlaySound (0);

        if (settingMenu.activeSelf)
        {
            settingMenu.SetActive(false);
        }
		else if (mainMenu.activeSelf) {
			Application.Quit ();
		} else if (levelSelectionMenu.activeSelf) {
			AdsManager.Instance.showChartBoostInterstitial ();
			mainMenu.SetActive (true);
			levelSelectionMenu.SetActive (false);
			vehicleSelectionMenu.SetActive (false);
		} else if (vehicleSelectionMenu.activeSelf) {
			mainMenu.SetActive (true);
			vehicleSelectionMenu.SetActive (false);
		}

	}



	/// <summary>
	/// Wraps by the length of vehiclesSprites, so vehiclesNames, vehiclePrices and
	/// UnlockedVehiclesStatus need at least as many entries. A locked vehicle shows the lock and
	/// its price; an owned one hides both.
	/// </summary>
	public void NextVehicle ()
	{
		
		GameContants.currentVehicle++;

		if (GameContants.currentVehicle >= vehiclesSprites.Length) {

			GameContants.currentVehicle = 0;
		}

		vehicleImage.sprite = vehiclesSprites [GameContants.currentVehicle];
		vehicleName.text = vehiclesNames [GameContants.currentVehicle];

		if (!GameContants.UnlockedVehiclesStatus [GameContants.currentVehicle]) {

			vehicleLock.SetActive (true);

			coinsRequiredForBuyVehicle.transform.parent.gameObject.SetActive (true);
			coinsRequiredForBuyVehicle.text = int.Parse (GameContants.vehiclePrices [GameContants.currentVehicle].Replace (",", "")) + "";		


		} else {
			vehicleLock.SetActive (false);
			coinsRequiredForBuyVehicle.transform.parent.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Mirrors NextVehicle: from 0 it wraps to the last sprite index.
	/// </summary>
	public void PreviousVehicle ()
	{
		
		GameContants.currentVehicle--;

		if (GameContants.currentVehicle < 0) {

			GameContants.currentVehicle = vehiclesSprites.Length - 1;
		}

		vehicleImage.sprite = vehiclesSprites [GameContants.currentVehicle];
		vehicleName.text = vehiclesNames [GameContants.currentVehicle];

		if (!GameContants.UnlockedVehiclesStatus [GameContants.currentVehicle]) {

			vehicleLock.SetActive (true);

			coinsRequiredForBuyVehicle.transform.parent.gameObject.SetActive (true);
			coinsRequiredForBuyVehicle.text = int.Parse (GameContants.vehiclePrices [GameContants.currentVehicle].Replace (",", "")) + "";
		} else {
			vehicleLock.SetActive (false);
			coinsRequiredForBuyVehicle.transform.parent.gameObject.SetActive (false);
		}
    }

    #region Setting Panel...
    /// <summary>
    /// Single-button form of the HUD toggle: true toggles music and uses the result as the sprite
    /// index, while false shows 1 for on or 0 for off.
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

        }
        else
        {
			musicBTN.GetComponent<Image>().sprite = musicOfOnSprites[SoundManager.Instance.isMusicOnOff () ? 1 : 0];
		}
	}

    public void SoundOnOffBTN(bool isToggleRequrired)
    {
        SoundManager.Instance.PlaySound(0);

        //TOGGLE SOUND VOLUM.....
        int spriteIndex = isToggleRequrired ? 
            SoundManager.Instance.ToggleSoundVolum() :-1;
		if (spriteIndex >= 0)
        {
			soundBTN.GetComponent<Image>().sprite = soundOfOnSprites[spriteIndex];
        }
        else
        {
			soundBTN.GetComponent<Image>().sprite = soundOfOnSprites[SoundManager.Instance.isSoundOnOff () ? 1 : 0];
		}

	}

	/// <summary>
	/// Same mapping as in HUD: the chosen scheme's button loses its first child image, the other
	/// two get theirs back, and an unknown ID changes only the stored value.
	/// </summary>
	public void ChangeVehicleControls (int controlID)
	{
		SoundManager.Instance.PlaySound (0);

		GameContants.vehicleControls = controlID;
		switch (controlID) {
		//Touch Controller.........
		case 0:
			RCC.Instance.useSteeringWheelForSteering = true;
			RCC.instance.useAccelerometerForSteering = false;

			steeringBTN.transform.GetChild(0).GetComponent<Image>().enabled = false;
			accelerationBTN.transform.GetChild(0).GetComponent<Image>().enabled = true;
			rightLeftBTN.transform.GetChild(0).GetComponent<Image>().enabled = true;

			break;

		//Sensor Controller.......
		case 1:
			RCC_Settings.instance.useAccelerometerForSteering = true;		
			RCC.Instance.useSteeringWheelForSteering = false;

			steeringBTN.transform.GetChild(0).GetComponent<Image>().enabled = true;
			accelerationBTN.transform.GetChild(0).GetComponent<Image>().enabled = false;
			rightLeftBTN.transform.GetChild(0).GetComponent<Image>().enabled = true;

			break;

		//D-Pad   Controller........
		case 2:
			RCC.instance.useAccelerometerForSteering = false;
			RCC.Instance.useSteeringWheelForSteering = false;

			steeringBTN.transform.GetChild(0).GetComponent<Image>().enabled = true;
			accelerationBTN.transform.GetChild(0).GetComponent<Image>().enabled = true;
			rightLeftBTN.transform.GetChild(0).GetComponent<Image>().enabled = false;

			break;
		}
    }

    public void showSettingMenu()
    {
		SoundManager.Instance.PlaySound (0);
        settingMenu.SetActive(true);
    }

    public void closeSettingMenu()
    {
		SoundManager.Instance.PlaySound (0);
        settingMenu.SetActive(false);
    }
    #endregion

	//Change View.....
	public void SwitchMenuMode()
	{
		SoundManager.Instance.PlaySound (0);

		is2DMenu = !is2DMenu;
		commonBG.SetActive (is2DMenu);
		mainMenu.GetComponent<Image> ().enabled = is2DMenu;
		Camera.main.GetComponent<Animator> ().enabled = !is2DMenu;
	}

}
