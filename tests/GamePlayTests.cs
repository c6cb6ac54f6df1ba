/*
 * Drives the GamePlay scene through the Play base class. Do runs commands such as script method
 * calls, waits and trigger enters. The tests then check which objects are shown, component flags
 * and GameContants values. Each test starts from InGame or Opening. The expected positions, names
 * and counts come from the objects Scenes builds.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GamePlayTests : Play
{
	[Fact]
	public void LevelStartPlacesTheChosenVehicleAndCreatesTheLayout()
	{
		// Level 3 with vehicle 2, which is already unlocked, so selecting starts the level instead
		// of buying. The holder must land on Spawn3: 3 * 100 on x, 20 on z, and turned 3 * 30 = 90
		// degrees.
		GameContants.currentLevel = 3;
		GameContants.currentVehicle = 2;
		GameContants.UnlockedVehiclesStatus[2] = true;
		Do("MainMenus.ChangeVehicleControls 2", "MainMenus.SelectVehicle", "wait 1");
		Assert.Equal("(300, 0, 20)", Find("Vehicles").transform.localPosition.ToString());
		Assert.True(Shown("Car2"));
		Assert.False(Shown("Car0"));
		Assert.Equal(90, Find("Car2").transform.localEulerAngles.y, 2);
		Assert.True(Shown("Level3(Clone)"));
		Assert.Equal("LimoBody2", Find("Car2").GetComponent<VehicleController>().vehicleBodyMtr.mainTexture.name);
		Assert.Equal("GamePlayMusic", SoundManager.Instance.musicAudioSource.clip.name);
		// Mode 2 turns off the arrows highlight, which is child 0 of rightLeftBTN.
		Assert.False(Get<HUD>().rightLeftBTN.transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().enabled);
	}

	[Fact]
	public void StartingTheEngineShowsTheDrivingControls()
	{
		InGame();
		var car = Get<HUD>().currentLemo[0];
		Assert.False(car.enabled);
		Do("HUD.StartVehicleEngine");
		Assert.True(car.enabled);
		Assert.True(car.engineRunning);
		Assert.True(Shown("PauseButton"));
		Assert.True(Shown("VehicleControls"));
		Assert.False(Shown("StartEngineButton"));
	}

	[Fact]
	public void TheOpeningJobPopsUpAfterTenSecondsAndFreezesTime()
	{
		InGame();
		// The opening job appears at 10 seconds: nothing by 9.9, and the pop-up by 10.1.
		Assert.DoesNotContain("PopUp", Do("wait 9.9"));
		// Double spaces are collapsed before the pop-up text is matched.
		Assert.Contains("PopUpText \"Hi Mack, Some passenger", Do("wait 0.2").Replace("  ", " "));
		Assert.Equal(0, Time.timeScale);
		Assert.True(Shown("ParkingLot11(Clone)"));
		Do("MyCoroutine.PopUpHide");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Shown("PopUp"));

		var jobs = Get<MyCoroutine>();
		// A job drawn from 2 to 4 opens job * 10 seconds after the draw. Job 3, for example, is
		// absent at 29.9 and shown at 30.1.
		Do("MyCoroutine.MyRandomNumber false");
		int job = jobs.randomNumber;
		Assert.InRange(job, 2, 4);
		Do("wait " + (job * 10 - 0.1f));
		Assert.False(Shown("PopUp"));
		Do("wait 0.2");
		Assert.True(Shown("PopUp"));
		Assert.True(Shown("ParkingLot" + job + "(Clone)"));
	}

	[Fact]
	public void ParkingOpensTheDoorsAndPassengersBoardThenLeave()
	{
		Opening();
		string spot = "ParkingLot11(Clone)";
		// One collider starts no timer; two do, and leaving early hides the meter.
		Do("enter " + spot + " Car0Front", "wait 1");
		Assert.False(Shown("ParkingMeter"));
		// With both colliders inside for one second, the log shows the meter at 0.20. Child 2 of
		// the spot is its Beacon mark.
		Assert.Contains("meter 0.20", Do("enter " + spot + " Car0Rear", "wait 1"));
		Assert.False(Find(spot).transform.GetChild(2).gameObject.activeSelf);
		Do("exit " + spot + " Car0Rear");
		Assert.False(Shown("ParkingMeter"));
		// Entering again and waiting 5.1 seconds completes the parking.
		Do("enter " + spot + " Car0Rear", "wait 5.1");

		var car = Find("Car0");
		Assert.True(car.GetComponent<Rigidbody>().isKinematic);
		Assert.True(Get<RCC_MobileButtons>().handbrake);
		// With four doors, the first two get the left opening controller and the other two the
		// right one.
		Assert.Equal(new[] { "DoorOpenLeft", "DoorOpenLeft", "DoorOpenRight", "DoorOpenRight" }, Doors(car));
		Assert.True(Shown("ParkingCamera"));
		Assert.False(Shown("VehicleControls"));
		Assert.False(Find(spot).GetComponent<bl_MiniMapItem>().iconShown);
		// Parking removes every BoxCollider from the spot and hides its minimap icon and its Lines
		// child. The coins stay at the starting 500.
		Assert.Empty(Find(spot).GetComponents<BoxCollider>());
		Assert.False(Find(spot).transform.GetChild(0).gameObject.activeSelf);
		Assert.Equal(500, GameContants.coinsInHand);

		// The passengers walk their seat paths; when both are in, the doors close.
		Assert.True(Shown("Passenger1"));
		Do("wait 8");
		// A passenger who has boarded is parented under a seat, so three parents up is the car.
		Assert.Equal(Find("Car0").transform, Find("Passenger1").transform.parent.parent.parent);
		Assert.False(car.GetComponent<Rigidbody>().isKinematic);
		Assert.False(Get<RCC_MobileButtons>().handbrake);
		Assert.Equal("DoorCloseLeft", Doors(car)[0]);
		Assert.True(Shown("VehicleControls"));
		Assert.False(Shown(spot));
		Assert.True(Shown("DropOff11"));

		// The second spot pays and draws the next job; its passenger walks out.
		Park("DropOff11");
		// The drop-off pays 1000, taking the coins from 500 to 1500, and draws the next job from 2
		// to 4.
		Assert.Equal(1500, GameContants.coinsInHand);
		Assert.InRange(Get<MyCoroutine>().randomNumber, 2, 4);
		Assert.False(Shown("VehicleControls"));
		Do("wait 4");
		// After four seconds the leaver stands on the first point of its leave path.
		Assert.Equal(Find("LeavePathPoint0").transform.position.ToString(), Find("Leaver1").transform.position.ToString());
		Assert.True(Shown("VehicleControls"));
	}

	[Fact]
	public void ADropOffOfAPassengerJobOpensItsScenes()
	{
		Opening();
		var jobs = Get<MyCoroutine>();
		// Marking 3 and 4 as used forces the draw to job 2, whose pop-up comes 2 * 10 = 20 seconds
		// later.
		jobs.randomNumbersList.AddRange(new[] { 3, 4 });
		Do("MyCoroutine.MyRandomNumber false", "wait 20");
		Assert.True(Shown("Jhon1"));
		Do("MyCoroutine.PopUpHide");
		// A spot with no passengers opens the next one at once.
		Park("ParkingLot2(Clone)");
		Assert.False(Shown("ParkingLot2(Clone)"));
		Assert.True(Shown("DropOff2"));
		Assert.True(Shown("VehicleControls"));
		Do("wait 2");
		Assert.True(Shown("Conversation"));
		Assert.Equal(0, Time.timeScale);
		Do("MyCoroutine.PopUpHide");
		Assert.False(Shown("Conversation"));
		Park("DropOff2");
		Do("wait 2");
		Assert.True(Shown("SwitchConversation"));
		Assert.False(Shown("Conversation"));
		// InvokeDisableFinal_1 hides Jhon1 about five seconds later: still shown at 4.9, gone by
		// 5.1.
		Do("MyCoroutine.PopUpHide", "MyCoroutine.InvokeDisableFinal_1", "wait 4.9");
		Assert.True(Shown("Jhon1"));
		Do("wait 0.2");
		Assert.False(Shown("Jhon1"));
		Do("MyCoroutine.ActiveMyCharacters", "MyCoroutine.DisableArrow");
		Assert.True(Shown("Jhon2"));
		Assert.False(Shown("Arrow"));
		Do("ChangeVehicleDialog.SetActive true", "MyCoroutine.DisableChangeVehicle");
		Assert.False(Shown("ChangeVehicleDialog"));
	}

	[Fact]
	public void DialogsShowOneAtATimeAndLeadThroughLoading()
	{
		InGame();
		// A delay of 0 plus a 0.1 second wait shows the dialog. Level 0's objective reads Obj 01,
		// and the game state is 0 while the dialog is open.
		Do("HUD.showLevelObjectiveDialogWithDelay 0", "wait 0.1");
		Assert.True(Shown("ObjectiveDialog"));
		Assert.Equal("Obj 01", Get<HUD>().objectiveTxt.text);
		Assert.Equal(0, GameContants.currentGameState);
		Do("HUD.showLevelPausedDialogWithDelay 0", "wait 0.1");
		Assert.True(Shown("PausedDialog"));
		Assert.False(Shown("ObjectiveDialog"));
		Do("HUD.showLevelFailedDialogWithDelay 0", "wait 0.1");
		// Opening a dialog hides the others, so FailedDialog is the only one of the five left.
		Assert.Equal(new[] { "FailedDialog" }, new[] { "ObjectiveDialog", "PausedDialog", "FailedDialog", "CompleteDialog", "RateUsDialog" }.Where(Shown));
		Do("HUD.CloseCurrentDialog FailedDialog");
		Assert.False(Shown("FailedDialog"));
		Do("HUD.gameResumed");
		Assert.False(Shown("DialogPanel"));
		// Resuming hides the whole panel and sets the state back to 1.
		Assert.Equal(1, GameContants.currentGameState);

		Do("HUD.showLevelCompleteDialogWithDelay 0", "wait 0.1");
		Assert.True(Shown("CompleteDialog"));
		Assert.False(Shown("RateUsDialog"));
		// Completing level 0 unlocks level 1 and adds 1000 to the starting 500.
		Assert.Equal(1, GameContants.UnlockedLevel);
		Assert.Equal(1000, GameContants.coinsInHand);
		Do("HUD.showNextLevel");
		// Next level and restart both pass through Loading, which hands over to the new scene
		// after a second.
		Assert.Equal("Loading", Host.sceneName);
		Do("wait 1");
		Assert.True(Shown("Level1(Clone)"));
		Do("HUD.gameRestart");
		Assert.Equal("Loading", Host.sceneName);
		Do("wait 1", "HUD.showHomeScreen", "wait 1");
		Assert.Equal("MainMenu", Host.sceneName);
	}

	[Fact]
	public void DoorButtonsOpenAndCloseTheDoors()
	{
		InGame();
		var car = Find("Car0");
		// Opening the doors makes the car kinematic with the handbrake on, enables every door
		// Animator, shows the parking camera and plays the door sound.
		Do("HUD.showDoorOpenBTN");
		Assert.True(car.GetComponent<Rigidbody>().isKinematic);
		Assert.True(Get<RCC_MobileButtons>().handbrake);
		Assert.True(car.GetComponent<VehicleController>().doors.All(d => d.GetComponent<Animator>().enabled));
		Assert.True(Shown("ParkingCamera"));
		Assert.Equal("DoorOpenSound", SoundManager.Instance.soundAudioSource.clip.name);
		Do("HUD.MyVehicleControlsPanel");
		// Closing reverses all of it, using the close controllers in the same left-then-right
		// split.
		Assert.Equal(new[] { "DoorCloseLeft", "DoorCloseLeft", "DoorCloseRight", "DoorCloseRight" }, Doors(car));
		Assert.False(car.GetComponent<Rigidbody>().isKinematic);
		Assert.False(Get<RCC_MobileButtons>().handbrake);
		Assert.True(Shown("VehicleControls"));
		Assert.False(Shown("ParkingCamera"));
	}

	[Fact]
	public void GettingOutWorksOnlyWithTheMobileControllerType()
	{
		InGame();
		var exit = Find("Car0").GetComponent<RCC_EnterExitCar>();
		// With the keyboard controller type, the get-out call changes nothing. With Mobile it
		// shows the driver and disables the car controller.
		RCC_Settings.Instance.controllerType = RCC_Settings.ControllerType.Keyboard;
		Do("HUD.StartVehicleEngine", "EnterExitHandler.GetOutFromCar");
		Assert.False(Shown("Driver"));
		Assert.True(Get<HUD>().currentLemo[0].enabled);
		RCC_Settings.Instance.controllerType = RCC_Settings.ControllerType.Mobile;
		Do("EnterExitHandler.GetOutFromCar");
		Assert.True(Shown("Driver"));
		Assert.False(Get<HUD>().currentLemo[0].enabled);
		Assert.False(exit.opened);
		Assert.False(exit.temp);
	}
}
