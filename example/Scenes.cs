/*
 * Builds the main menu, gameplay and loading scenes in code. It creates GameObjects, attaches the
 * game's scripts and fills the fields those scripts read, using named blank assets where art and
 * audio would be. Register gives Host each builder under its scene's id and name. The small
 * helpers underneath fix the hierarchy every builder relies on. Creation order matters, because
 * scripts and tests reach children by sibling index. Many objects start inactive so scripts can
 * reveal them later or clone them as templates.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using SWS;

/// <summary>
/// The three scenes, built in code as the editor would hold them: the objects, the real scripts on
/// them and the fields a scene sets. Sprites, clips, textures and animator controllers are blank
/// placeholders.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The int value of each GameContants.SceneNames entry is the id that scene is registered
	/// under, and the method passed with it fills the scene with its objects.
	/// </summary>
	public static void Register()
	{
		Host.AddScene((int)GameContants.SceneNames.MainMenu, "MainMenu", MainMenu);
		Host.AddScene((int)GameContants.SceneNames.GamePlay, "GamePlay", GamePlay);
		Host.AddScene((int)GameContants.SceneNames.Loading, "Loading", Loading);
	}

	/// <summary>
	/// SetParent is told not to keep the world position, so (x, y, z) ends up as the position
	/// relative to parent, or at the root when parent is null. Activation comes last, so an
	/// inactive object is still fully placed.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, bool active = true, float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent?.transform, false);
		go.transform.localPosition = new Vector3(x, y, z);
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Like Make, but the object has a RectTransform from the start and no position is set, for
	/// content on a canvas.
	/// </summary>
	static GameObject Ui(string name, GameObject parent, bool active = true)
	{
		var go = new GameObject(name, typeof(RectTransform));
		go.transform.SetParent(parent?.transform, false);
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// A button here is only a UI object carrying an Image. The scripts and tests work with its
	/// sprite and its active state.
	/// </summary>
	static GameObject Button(string name, GameObject parent, bool active = true)
	{
		var go = Ui(name, parent, active);
		go.AddComponent<Image>();
		return go;
	}

	// A control-mode button: its first child is the highlight image.
	static GameObject Choice(string name, GameObject parent)
	{
		var go = Button(name, parent);
		// Being the first child is what lets GetChild(0) return the highlight. Adding any child
		// before it would shift that index.
		Button(name + "Highlight", go);
		return go;
	}

	/// <summary>
	/// Adds a Text to a new UI object. The text is empty unless given, for the scripts to fill.
	/// </summary>
	static Text Label(string name, GameObject parent, string text = "")
	{
		var label = Ui(name, parent).AddComponent<Text>();
		label.text = text;
		return label;
	}

	/// <summary>
	/// Makes count blank assets named name0, name1 and so on, so a test can tell by name which one
	/// a script picked. For example, Assets&lt;Sprite&gt;("LevelNumber", n) yields LevelNumber0 up
	/// to LevelNumber(n-1). A count of 0 gives an empty array.
	/// </summary>
	static T[] Assets<T>(string name, int count) where T : Object, new()
	{
		return Enumerable.Range(0, count).Select(i => new T { name = name + i }).ToArray();
	}

	/// <summary>
	/// Index 0 is the off sprite and index 1 the on sprite. Turning music off therefore shows
	/// MusicOff.
	/// </summary>
	static Sprite[] OffOn(string name)
	{
		return new[] { new Sprite { name = name + "Off" }, new Sprite { name = name + "On" } };
	}

	static void MainMenu()
	{
		// The sound and ad managers are made only in this scene. The menu tests expect the same
		// SoundManager, and one object of each manager, after a trip to GamePlay and back.
		var sound = Make("SoundManager");
		var manager = sound.AddComponent<SoundManager>();
		manager.musicAudioSource = sound.AddComponent<AudioSource>();
		manager.soundAudioSource = sound.AddComponent<AudioSource>();
		// The order of these names fixes the assignments below: index 0 is the menu music, 1 the
		// gameplay music, and so on up to 6. Reordering the names without the indices swaps the
		// sounds.
		var clips = new[] { "MainMenuMusic", "GamePlayMusic", "ButtonSound", "LevelCompleteSound", "LevelFailSound", "DoorOpenSound", "DoorCloseSound" }
			.Select(n => new AudioClip { name = n }).ToArray();
		manager.mainMenuMusic = clips[0];
		manager.gamePlayMusic = clips[1];
		manager.buttonSound = clips[2];
		manager.levelCompleteSound = clips[3];
		manager.levelFailSound = clips[4];
		manager.doorOpenSound = clips[5];
		manager.doorCloseSound = clips[6];
		Make("AdsManager").AddComponent<AdsManager>();

		var camera = Make("MainCamera");
		// The tag lets Camera.main find this camera. Its Animator starts disabled, yet the menu
		// tests expect it enabled once the menu is open and disabled again by SwitchMenuMode.
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<Animator>().enabled = false;

		var canvas = Ui("Canvas", null);
		var menus = canvas.AddComponent<MainMenus>();
		// Only mainMenu and CommonBG are created active; the level, vehicle and settings menus
		// start inactive.
		menus.mainMenu = Button("mainMenu", canvas);
		Button("PlayButton", menus.mainMenu).AddComponent<ButtonAnimation>();
		menus.commonBG = Button("CommonBG", canvas);

		menus.levelSelectionMenu = Ui("levelSelectionMenu", canvas, false);
		// The children are made in this order so that index 0 is the level picture, 1 its number
		// and 2 the lock, which are the indices the level tests read.
		menus.levels = Ui("levels", menus.levelSelectionMenu);
		Button("LevelImage", menus.levels);
		Button("LevelNumber", menus.levels);
		Button("LevelLock", menus.levels, false);
		// One sprite per level, in level order; when level 1 is picked the tests expect
		// LevelNumber1 and LevelImage1.
		menus.levelSprites = Assets<Sprite>("LevelNumber", GameContants.Total_Levels);
		menus.levelImageSprites = Assets<Sprite>("LevelImage", GameContants.Total_Levels);

		menus.vehicleSelectionMenu = Ui("vehicleSelectionMenu", canvas, false);
		menus.vehiclesSprites = Assets<Sprite>("Vehicle", GameContants.Total_Vehicles);
		// The names line up by index with vehiclesSprites. The image and name start on entry 0, so
		// the view matches vehicle 0 before any browsing.
		menus.vehiclesNames = new[] { "White Limo", "Black Limo", "Pink Limo" };
		menus.vehicleImage = Button("VehicleImage", menus.vehicleSelectionMenu).GetComponent<Image>();
		menus.vehicleImage.sprite = menus.vehiclesSprites[0];
		menus.vehicleName = Label("VehicleName", menus.vehicleSelectionMenu, menus.vehiclesNames[0]);
		menus.cointInHandTxt = Label("CoinsInHand", menus.vehicleSelectionMenu);
		menus.vehicleLock = Button("vehicleLock", menus.vehicleSelectionMenu, false);
		// The price label sits inside an inactive PricePanel, so showing the price means
		// activating the panel; the label itself is active.
		menus.coinsRequiredForBuyVehicle = Label("Price", Ui("PricePanel", menus.vehicleSelectionMenu, false));

		menus.settingMenu = Ui("settingMenu", canvas, false);
		menus.musicBTN = Button("MusicButton", menus.settingMenu);
		menus.soundBTN = Button("SoundButton", menus.settingMenu);
		// Each of the three control-mode buttons carries a highlight child. The tests read them in
		// the order steering, acceleration, arrows for modes 0, 1 and 2.
		menus.steeringBTN = Choice("SteeringButton", menus.settingMenu);
		menus.accelerationBTN = Choice("AccelerationButton", menus.settingMenu);
		menus.rightLeftBTN = Choice("ArrowsButton", menus.settingMenu);
		menus.musicOfOnSprites = OffOn("Music");
		menus.soundOfOnSprites = OffOn("Sound");
	}

	static void Loading()
	{
		var canvas = Ui("LoadingCanvas", null);
		// mStart is the text the Loading script fills with cycling dots while the next scene comes
		// in.
		canvas.AddComponent<Loading>().mStart = Label("LoadingText", canvas);
	}

	static void GamePlay()
	{
		NavMeshAgent.groundHeight = 0.5f;

		// The HUD and its dialogs.
		var canvas = Ui("HUD", null);
		canvas.tag = "HUD";
		var hud = canvas.AddComponent<HUD>();
		// The tests read this component's handbrake flag when the doors open and close.
		canvas.AddComponent<RCC_MobileButtons>();
		// Only this button and the get-out button start visible. Pause, the driving controls, the
		// door buttons and the meter appear as the level goes on.
		hud.startEngineBTN = Button("StartEngineButton", canvas);
		hud.pauseBTN = Button("PauseButton", canvas, false);
		hud.vehicleControlsPanel = Ui("VehicleControls", canvas, false);
		hud.doorOpenBTN = Button("DoorOpenButton", canvas, false);
		hud.doorCloseBTN = Button("DoorCloseButton", canvas, false);
		// FilledParkingSprite sets this Image's fillAmount: 3 of 6 gives 0.5, and a share of 0
		// hides the meter.
		hud.parkingSprite = Button("ParkingMeter", canvas, false).GetComponent<Image>();
		var getOut = Button("GetOutButton", canvas).AddComponent<EnterExitHandler>();
		hud.dialogPanel = Ui("DialogPanel", canvas, false);
		// Every dialog is an inactive child of the inactive DialogPanel and has its own
		// DialogAnimation. The tests expect at most one of them shown at a time.
		GameObject Dialog(string name)
		{
			var dialog = Ui(name, hud.dialogPanel, false);
			dialog.AddComponent<DialogAnimation>();
			return dialog;
		}
		hud.levelObjectiveDialog = Dialog("ObjectiveDialog");
		hud.objectiveTxt = Label("ObjectiveText", hud.levelObjectiveDialog);
		hud.levelPausedDialog = Dialog("PausedDialog");
		hud.music2BTN = Button("PausedMusicButton", hud.levelPausedDialog);
		hud.sound2BTN = Button("PausedSoundButton", hud.levelPausedDialog);
		hud.levelFailedDialog = Dialog("FailedDialog");
		hud.levelCompleteDialog = Dialog("CompleteDialog");
		hud.rateUSDialog = Dialog("RateUsDialog");
		hud.rateUsTxt = Label("RateUsText", hud.rateUSDialog);
		// A second set of settings controls inside the game. The control mode and sound states
		// chosen in the menu show up on these buttons.
		var settings = Ui("Settings", canvas, false);
		hud.musicBTN = Button("MusicButton", settings);
		hud.soundBTn = Button("SoundButton", settings);
		hud.steeringBTN = Choice("SteeringButton", settings);
		hud.accelerationBTN = Choice("AccelerationButton", settings);
		hud.rightLeftBTN = Choice("ArrowsButton", settings);
		hud.musicOfOnSprites = OffOn("Music");
		hud.soundOfOnSprites = OffOn("Sound");
		// Hidden at first; the tests expect it shown while the doors are open.
		hud.parkingCam = Make("ParkingCamera", null, false);
		Make("RCCCamera").AddComponent<RCC_Camera>();

		// The vehicles' holder, its spawn points and the level layouts.
		var holder = Make("Vehicles");
		var loader = holder.AddComponent<LevelLoader>();
		var spawns = Make("SpawnPoints");
		// Makes one spawn point per level at x = i * 100 and z = 20, turned i * 30 degrees. For
		// level 3 that is (300, 0, 20) facing 90 degrees, which is where the gameplay test expects
		// the Vehicles holder.
		for (int i = 0; i < GameContants.Total_Levels; i++)
			Make("Spawn" + i, spawns, true, i * 100, 0, 20).transform.localEulerAngles = new Vector3(0, i * 30, 0);
		loader.vehiclePositions = spawns.transform;
		// The level layouts hang under an inactive holder, so they stay hidden templates. The
		// current level appears in the scene as a clone, for example Level3(Clone).
		var prefabs = Make("Prefabs", null, false);
		loader.levelsArray = Enumerable.Range(0, GameContants.Total_Levels).Select(i => Make("Level" + i, prefabs).transform).ToArray();
		// All cars share one material, and there is one LimoBody texture per vehicle. The chosen
		// vehicle's texture ends up on the material: LimoBody2 for vehicle 2.
		var material = new Material { name = "LimoBody" };
		var textures = Assets<Texture>("LimoBody", GameContants.Total_Vehicles);
		// The order is open left, open right, close left, close right. The tests see the left
		// controller on the first half of the doors and the right one on the rest.
		var doorControllers = new[] { "DoorOpenLeft", "DoorOpenRight", "DoorCloseLeft", "DoorCloseRight" }.Select(n => new RuntimeAnimatorController { name = n }).ToArray();
		// One inactive driver is shared by every car's RCC_EnterExitCar; getting out of the car
		// shows it.
		var driver = Make("Driver", null, false);
		loader.myLemos = new GameObject[GameContants.Total_Vehicles];
		hud.currentLemo = new RCC_CarControllerV3[GameContants.Total_Vehicles];
		for (int v = 0; v < GameContants.Total_Vehicles; v++) {
			var car = loader.myLemos[v] = Make("Car" + v, holder, false);
			car.AddComponent<Rigidbody>();
			// The car controller stays disabled until the engine is started from the HUD.
			hud.currentLemo[v] = car.AddComponent<RCC_CarControllerV3>();
			hud.currentLemo[v].enabled = false;
			var vehicle = car.AddComponent<VehicleController>();
			car.AddComponent<RCC_EnterExitCar>().driver = driver;
			var body = Make("Body", car);
			// Front and rear boxes, 4 units apart and both tagged Vehicle. A parking spot starts
			// its meter only when both are inside.
			foreach (var (part, z) in new[] { ("Front", 2f), ("Rear", -2f) })
				Make("Car" + v + part, body, true, 0, 0, z).AddComponent<BoxCollider>().gameObject.tag = "Vehicle";
			// Four doors, each with an Animator that starts disabled; opening or closing the doors
			// sets a controller and enables the Animators.
			vehicle.doors = Enumerable.Range(0, 4).Select(d => Make("Car" + v + "Door" + d, car)).ToArray();
			foreach (var door in vehicle.doors)
				door.AddComponent<Animator>().enabled = false;
			vehicle.doorOpenCloseAnimatior = doorControllers;
			vehicle.vehicleBodyTxtr = textures;
			vehicle.vehicleBodyMtr = material;
			var seats = Make("SeatPaths", car);
			vehicle.vehicleEneterencePaths = seats.transform;
			// Makes three seats. Each is a two-point path from a step 2 units out to a place 0.5
			// units out, offset along z by the seat's index. A passenger who boards is parented
			// under its seat, three levels below the car.
			for (int s = 0; s < 3; s++) {
				var seat = Make("Seat" + s, seats);
				seat.AddComponent<PathManager>().waypoints = new[] { Make("Step", seat, true, 2, 0, s).transform, Make("Place", seat, true, 0.5f, 0, s).transform };
			}
			vehicle.passengerDirection = Make("PassengerDirection", car).transform;
		}
		// Car0 is the current vehicle and the get-out target until a level picks another.
		loader.currentVehicle = loader.myLemos[0].transform;
		getOut.playerRefrence = loader.myLemos[0];

		// The jobs: pop-up, arrow, conversations, passengers and the parking-lot templates.
		var jobs = Make("Jobs").AddComponent<MyCoroutine>();
		// The pop-ups, conversations and change-vehicle dialog all sit on the HUD canvas and start
		// inactive.
		jobs.objPopUp = Ui("PopUp", canvas, false);
		Label("PopUpText", jobs.objPopUp);
		jobs.resumeBTN = Button("ResumeButton", jobs.objPopUp);
		jobs.arrow = Make("Arrow", null, false);
		jobs.objConversation = Ui("Conversation", canvas, false);
		jobs.objConversationLea = Ui("ConversationLea", canvas, false);
		jobs.objConversationJany = Ui("ConversationJany", canvas, false);
		jobs.switchConversation = Ui("SwitchConversation", canvas, false);
		jobs.changeVehicleDialog = Ui("ChangeVehicleDialog", canvas, false);
		jobs.final_1 = Make("Jhon1", null, false);
		jobs.final_2 = Make("Jhon2", null, false);
		jobs.lea_1 = Make("Lea1", null, false);
		jobs.lea_2 = Make("Lea2", null, false);
		jobs.jany_1 = Make("Jany1", null, false);
		jobs.jany_2 = Make("Jany2", null, false);
		// Starts empty and records the jobs already drawn.
		jobs.randomNumbersList = new List<int>();
		// Index j - 1 holds job j, so the opening job 11 is at index 10. Each spot sits at x = j *
		// 40, z = 60: job 2 is at (80, 0, 60), with its drop-off at (80, 0, 160).
		jobs.parkingLot = new GameObject[11];
		for (int j = 1; j <= 11; j++) {
			var spot = jobs.parkingLot[j - 1] = Spot("ParkingLot" + j, j * 40, 60);
			// Jobs 2 to 4 take their passenger to a drop-off spot.
			if (j >= 2 && j <= 4)
				spot.GetComponent<ParkingController>().nextParkingLot = Spot("DropOff" + j, j * 40, 160);
		}

		// The opening job: two passengers board at its spot and one leaves at the next.
		var opening = jobs.parkingLot[10].GetComponent<ParkingController>();
		// Two boarders stand at x = -3 and 3 on either side of the spot. The mover of each is
		// given the opening spot and IncreaseUpCounter as its end receiver and method.
		var boarding = Make("Passengers", opening.gameObject);
		opening.passengersUp = new[] { Passenger("Passenger1", boarding, opening, "IncreaseUpCounter", -3), Passenger("Passenger2", boarding, opening, "IncreaseUpCounter", 3) };
		// DropOff11 follows the same x = j * 40 rule, so it sits at (440, 0, 160).
		var dropOff = Spot("DropOff11", 440, 160).GetComponent<ParkingController>();
		opening.nextParkingLot = dropOff.gameObject;
		var leaving = Passenger("Leaver1", Make("Leaving", dropOff.gameObject), dropOff, "IncreaseDownCounter", 0);
		// Unlike the boarders, this passenger's mover is enabled here and given a path. Its points
		// are positioned relative to DropOff11, so they move with the spot.
		leaving.GetComponent<splineMove>().enabled = true;
		leaving.GetComponent<splineMove>().pathContainer = Path("LeavePath", dropOff.gameObject, new Vector3(4, 0, 0), new Vector3(0, 0, 0));
		dropOff.passengersDown = new[] { leaving };

		// Pedestrians, traffic and a car on its path.
		var pedestrians = Make("Pedestrians");
		// Both traffic controllers take the Vehicles holder as the current vehicle. Each has one
		// agent near the origin and one far off.
		var footPath = pedestrians.AddComponent<MyTrafficController>();
		footPath.currentVehicle = holder.transform;
		Walker("Pedestrian1", pedestrians, 5, 5).AddComponent<Footpathian>();
		Walker("Pedestrian2", pedestrians, 300, 300).AddComponent<Footpathian>();
		// The tagged NavPath box sits where Pedestrian1 starts, turned 90 degrees.
		var navPath = Make("NavPath", null, true, 5, 0, 5);
		navPath.tag = "NavPath";
		navPath.transform.localEulerAngles = new Vector3(0, 90, 0);
		navPath.AddComponent<BoxCollider>();
		var traffic = Make("TrafficCars");
		traffic.AddComponent<MyVehicleTrafficController>().currentVehicle = holder.transform;
		Walker("TrafficCar1", traffic, -5, 10).tag = "VehicleTraffic";
		Walker("TrafficCar2", traffic, -300, 300).tag = "VehicleTraffic";
		var cityCar = Make("CityCar");
		var mover = cityCar.AddComponent<splineMove>();
		mover.onStart = true;
		mover.pathContainer = Path("CityCarPath", null, new Vector3(-50, 0, 30), new Vector3(-50, 0, 130), new Vector3(50, 0, 130));
		cityCar.AddComponent<BoxCollider>();
		// Four wheel objects, each with an Animator, are handed to VehicleWithSWS in creation
		// order.
		cityCar.AddComponent<VehicleWithSWS>().wheels = Enumerable.Range(0, 4).Select(w => Make("CityCarWheel" + w, cityCar)).Select(w => { w.AddComponent<Animator>(); return w.transform; }).ToArray();

		var lot = Make("ParkingArea", null, true, 0, 0, 80);
		Make("LotToggle").AddComponent<ParkinLotShowHide>().parkingLot = lot;
	}

	// A parking spot: trigger boxes, three marks (the third hides when a vehicle enters) and a minimap icon.
	static GameObject Spot(string name, float x, float z)
	{
		// Spots are built inactive as templates; the tests find them as clones, such as
		// ParkingLot11(Clone), once a job opens.
		var spot = Make(name, null, false, x, 0, z);
		var parking = spot.AddComponent<ParkingController>();
		spot.AddComponent<bl_MiniMapItem>();
		// The spot gets two BoxColliders, and the first is stored as myCollider. After parking,
		// the tests expect the spot to have none left.
		parking.myCollider = spot.AddComponent<BoxCollider>();
		spot.AddComponent<BoxCollider>();
		// The children are made in the order Lines, Sign, Beacon. Index 2 is the mark hidden when
		// a vehicle enters, and index 0 goes after parking.
		Make(name + "Lines", spot);
		Make(name + "Sign", spot);
		Make(name + "Beacon", spot);
		// Empty arrays rather than null: a spot with no passengers opens its next spot at once.
		parking.passengersUp = new GameObject[0];
		parking.passengersDown = new GameObject[0];
		return spot;
	}

	/// <summary>
	/// The passenger stands still until its disabled mover is enabled. The mover's end receiver is
	/// the spot, and its end method is the counter name passed in.
	/// </summary>
	static GameObject Passenger(string name, GameObject parent, ParkingController spot, string counter, float x)
	{
		var passenger = Make(name, parent, true, x, 0, 0);
		passenger.AddComponent<Animator>();
		passenger.AddComponent<CapsuleCollider>();
		var mover = passenger.AddComponent<splineMove>();
		mover.enabled = false;
		mover.speed = 2;
		mover.endReceiver = spot;
		mover.endMethod = counter;
		return passenger;
	}

	/// <summary>
	/// Makes one child point per position, named name + "Point" + index and placed relative to the
	/// path object. Returns the manager with those points as waypoints, so no points gives an empty
	/// path.
	/// </summary>
	static PathManager Path(string name, GameObject parent, params Vector3[] points)
	{
		var path = Make(name, parent).AddComponent<PathManager>();
		path.waypoints = points.Select((p, i) => Make(name + "Point" + i, path.gameObject, true, p.x, p.y, p.z).transform).ToArray();
		return path;
	}

	// Walks the navigation mesh toward its first child.
	static GameObject Walker(string name, GameObject parent, float x, float z)
	{
		var walker = Make(name, parent, true, x, 0, z);
		walker.AddComponent<NavMeshAgent>();
		walker.AddComponent<CapsuleCollider>();
		// The target is the first child, placed 10 units ahead on local z.
		Make(name + "Target", walker, true, 0, 0, 10);
		return walker;
	}
}
