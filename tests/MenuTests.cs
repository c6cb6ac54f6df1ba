/*
 * Exercises the main menu from a fresh launch: the managers it makes, vehicle browsing and buying,
 * level picking, the back key, settings and the loading screen. Relaunch checks that coins,
 * unlocked levels and owned vehicles survive a restart. Count checks side effects such as ad calls
 * and opened links.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void OpeningTheGameReadsProgressAndKeepsTheManagers()
	{
		var sound = SoundManager.Instance;
		var menus = Get<MainMenus>();
		Assert.Equal("MainMenuMusic", sound.musicAudioSource.clip.name);
		Assert.True(sound.musicAudioSource.isPlaying);
		Assert.Equal(1, Count("AdMob banner shown"));
		Assert.True(AdsManager.Instance.interstitial.IsLoaded());
		// A fresh launch starts at level 0 with 500 coins. So the picker shows LevelNumber0, and
		// no interstitial has been shown yet.
		Assert.Equal(0, GameContants.UnlockedLevel);
		Assert.Equal("500", menus.cointInHandTxt.text);
		Assert.Equal("LevelNumber0", Sprite(menus.levels.transform.GetChild(1).gameObject));
		Assert.Equal(0, Count("Chartboost"));

		// Level 0 done, the picker opens on level 1.
		InGame();
		// Completing level 0 and going home moves currentLevel to 1. The managers stay the same
		// objects, one of each, and the trip home shows one interstitial.
		Do("HUD.showLevelCompleteDialogWithDelay 0", "wait 0.1", "HUD.showHomeScreen", "wait 1");
		Assert.Equal("MainMenu", Host.sceneName);
		Assert.Equal(1, GameContants.currentLevel);
		Assert.Equal("LevelNumber1", Sprite(Get<MainMenus>().levels.transform.GetChild(1).gameObject));
		Assert.Same(sound, SoundManager.Instance);
		Assert.Single(Host.Objects, o => o.name == "SoundManager");
		Assert.Single(Host.Objects, o => o.name == "AdsManager");
		Assert.Equal(1, Count("Chartboost interstitial shown"));

		// The progress is kept for the next launch.
		Relaunch();
		Assert.Equal(1, GameContants.UnlockedLevel);
		Assert.Equal("1000", Get<MainMenus>().cointInHandTxt.text);
	}

	[Fact]
	public void BrowsingVehiclesWrapsAndShowsLockAndPrice()
	{
		var menus = Get<MainMenus>();
		// Stepping from vehicle 0 to vehicle 1 puts its price, 2000, in the command log.
		Assert.Contains("Price \"2000\"", Do("MainMenus.PlayGame", "MainMenus.NextVehicle"));
		Assert.Equal("Black Limo", menus.vehicleName.text);
		Assert.Equal("Vehicle1", menus.vehicleImage.sprite.name);
		Assert.True(Shown("vehicleLock"));
		// Two more steps wrap past the third vehicle back to 0, which is owned, so the lock and
		// price are hidden.
		Do("MainMenus.NextVehicle", "MainMenus.NextVehicle");
		Assert.Equal(0, GameContants.currentVehicle);
		Assert.False(Shown("vehicleLock"));
		Assert.False(Shown("Price"));
		// Stepping back from 0 wraps to the last vehicle, priced 2500.
		Do("MainMenus.PreviousVehicle");
		Assert.Equal("Pink Limo", menus.vehicleName.text);
		Assert.Equal("2500", menus.coinsRequiredForBuyVehicle.text);
	}

	[Fact]
	public void SelectingBuysALockedVehicleOrStartsWithAnOwnedOne()
	{
		var menus = Get<MainMenus>();
		// 3000 coins buy vehicle 1 at 2000, leaving 1000. Vehicle 2 at 2500 is then unaffordable,
		// so that purchase is refused and the lock stays.
		GameContants.coinsInHand = 3000;
		Do("MainMenus.PlayGame", "MainMenus.NextVehicle", "MainMenus.SelectVehicle");
		Assert.Equal(1000, GameContants.coinsInHand);
		Assert.True(GameContants.UnlockedVehiclesStatus[1]);
		Assert.False(Shown("vehicleLock"));
		Assert.False(Shown("PricePanel"));
		Assert.Equal("1000", menus.cointInHandTxt.text);

		// Too few coins for the third: nothing changes.
		Do("MainMenus.NextVehicle", "MainMenus.SelectVehicle");
		Assert.Equal(1000, GameContants.coinsInHand);
		Assert.False(GameContants.UnlockedVehiclesStatus[2]);
		Assert.True(Shown("vehicleLock"));

		// Selecting an owned vehicle starts the game through Loading with that car.
		Do("MainMenus.PreviousVehicle", "MainMenus.SelectVehicle");
		Assert.Equal("Loading", Host.sceneName);
		Do("wait 1");
		Assert.Equal("GamePlay", Host.sceneName);
		Assert.True(Shown("Car1"));

		Relaunch();
		Assert.True(GameContants.UnlockedVehiclesStatus[1]);
		Assert.Equal("1000", Get<MainMenus>().cointInHandTxt.text);
	}

	[Fact]
	public void PurchaseAtExactlyThePriceLeavesNoCoins()
	{
		// Coins equal to the price are enough: 2000 minus 2000 leaves 0.
		GameContants.coinsInHand = 2000;
		Do("MainMenus.PlayGame", "MainMenus.NextVehicle", "MainMenus.SelectVehicle");
		Assert.Equal(0, GameContants.coinsInHand);
		Assert.True(GameContants.UnlockedVehiclesStatus[1]);
	}

	[Fact]
	public void PickingALevelShowsItWrapsAndFallsBackToTheUnlockedOne()
	{
		var levels = Get<MainMenus>().levels.transform;
		// With level 1 unlocked, level 1 shows without a lock and level 2 with one. Three steps
		// back from 2 wrap past 0 to 9, and one step forward from 9 wraps to 0.
		GameContants.UnlockedLevel = 1;
		Do("levelSelectionMenu.SetActive true", "MainMenus.NextLevel");
		Assert.Equal("LevelImage1", Sprite(levels.GetChild(0).gameObject));
		Assert.Equal("LevelNumber1", Sprite(levels.GetChild(1).gameObject));
		Assert.False(Shown("LevelLock"));
		Do("MainMenus.NextLevel");
		Assert.True(Shown("LevelLock"));
		Do("MainMenus.PrevLevel", "MainMenus.PrevLevel", "MainMenus.PrevLevel");
		Assert.Equal(9, GameContants.currentLevel);
		Assert.Equal("LevelImage9", Sprite(levels.GetChild(0).gameObject));
		Do("MainMenus.NextLevel");
		Assert.Equal(0, GameContants.currentLevel);

		// Selecting the locked level 2 falls back to level 1 and opens the vehicle menu.
		Do("MainMenus.NextLevel", "MainMenus.NextLevel", "MainMenus.SelectLevel");
		Assert.Equal(1, GameContants.currentLevel);
		Assert.True(Shown("vehicleSelectionMenu"));
		Assert.False(Shown("vehicleLock"));
		// SelectLevel sets the lock again for the current vehicle, so hiding it by hand for the
		// locked vehicle 1 does not last.
		Do("MainMenus.NextVehicle", "vehicleLock.SetActive false", "MainMenus.SelectLevel");
		Assert.True(Shown("vehicleLock"));
	}

	[Fact]
	public void BackClosesSettingsThenReturnsToTheMainMenuThenQuits()
	{
		Do("MainMenus.PlayGame");
		Assert.False(Shown("mainMenu"));
		// Escape takes the vehicle menu back to the main menu, and closes the settings without
		// quitting.
		Do("key Escape");
		Assert.True(Shown("mainMenu"));
		Assert.False(Shown("vehicleSelectionMenu"));
		Do("MainMenus.showSettingMenu", "key Escape");
		Assert.False(Shown("settingMenu"));
		Assert.False(Host.quit);
		Do("MainMenus.showSettingMenu", "MainMenus.closeSettingMenu");
		Assert.False(Shown("settingMenu"));
		// ExistGame from the level picker returns to the main menu and shows one interstitial.
		Do("levelSelectionMenu.SetActive true", "mainMenu.SetActive false", "MainMenus.SelectLevel", "MainMenus.ExistGame");
		Assert.True(Shown("mainMenu"));
		Assert.False(Shown("levelSelectionMenu"));
		Assert.False(Shown("vehicleSelectionMenu"));
		Assert.Equal(1, Count("Chartboost interstitial shown"));

		// The menu opens on the animated view; a switch brings the 2D background back.
		var animator = Camera.main.GetComponent<Animator>();
		// The menu opens with the camera Animator on and CommonBG hidden; SwitchMenuMode reverses
		// both.
		Assert.True(animator.enabled);
		Assert.False(Shown("CommonBG"));
		Do("MainMenus.SwitchMenuMode");
		Assert.False(animator.enabled);
		Assert.True(Shown("CommonBG"));
		Assert.True(Find("mainMenu").GetComponent<Image>().enabled);

		// Escape on the main menu itself quits.
		Do("key Escape");
		Assert.True(Host.quit);
	}

	[Fact]
	public void SettingsToggleSoundAndCarryTheControlModeIntoTheGame()
	{
		var sound = SoundManager.Instance;
		var menus = Get<MainMenus>();
		// One music toggle mutes the music and shows MusicOff; a second brings back MusicOn.
		Do("MainMenus.MusicOnOffBTN true");
		Assert.Equal(0, sound.musicAudioSource.volume);
		Assert.Equal("MusicOff", Sprite(menus.musicBTN));
		Do("MainMenus.MusicOnOffBTN true", "MainMenus.SoundOnOffBTN true");
		Assert.Equal("MusicOn", Sprite(menus.musicBTN));
		Assert.False(sound.isSoundOnOff());
		Assert.Equal("SoundOff", Sprite(menus.soundBTN));

		// Mode 1 steers by accelerometer. The chosen mode's highlight is the one turned off, which
		// gives true, false, true.
		Do("MainMenus.ChangeVehicleControls 1");
		Assert.True(RCC_Settings.Instance.useAccelerometerForSteering);
		Assert.False(RCC_Settings.Instance.useSteeringWheelForSteering);
		Assert.Equal(new[] { true, false, true }, Highlights(menus.steeringBTN, menus.accelerationBTN, menus.rightLeftBTN));

		// The HUD picks up the control mode and the sound states chosen in the menu.
		InGame();
		var hud = Get<HUD>();
		Assert.Equal(new[] { true, false, true }, Highlights(hud.steeringBTN, hud.accelerationBTN, hud.rightLeftBTN));
		Assert.Equal("SoundOff", Sprite(hud.sound2BTN));
		Assert.Equal("MusicOn", Sprite(hud.musicBTN));
		Do("HUD.ChangeVehicleControls 2");
		Assert.False(RCC_Settings.Instance.useAccelerometerForSteering);
		Assert.False(RCC_Settings.Instance.useSteeringWheelForSteering);
		Assert.Equal(new[] { true, true, false }, Highlights(hud.steeringBTN, hud.accelerationBTN, hud.rightLeftBTN));
		Do("HUD.ChangeVehicleControls 0");
		Assert.True(RCC_Settings.Instance.useSteeringWheelForSteering);

		// An unknown mode is only stored.
		Do("HUD.ChangeVehicleControls 7");
		// Mode 7 is kept in GameContants. The steering flags and highlights stay as mode 0 left
		// them.
		Assert.Equal(7, GameContants.vehicleControls);
		Assert.True(RCC_Settings.Instance.useSteeringWheelForSteering);
		Assert.Equal(new[] { false, true, true }, Highlights(hud.steeringBTN, hud.accelerationBTN, hud.rightLeftBTN));
	}

	static bool[] Highlights(params GameObject[] buttons)
	{
		return buttons.Select(b => b.transform.GetChild(0).GetComponent<Image>().enabled).ToArray();
	}

	[Fact]
	public void LinksOpenTheirAddresses()
	{
		// Both links open once from the menu. The HUD's rate-us opens the rate-us link again,
		// which gives two matches.
		Do("MainMenus.MoreGames", "MainMenus.RateUs");
		Assert.Equal(1, Count("OpenURL " + GameContants.MoreGames));
		Assert.Equal(1, Count("OpenURL https://play.google.com/store/apps/developer?id=com.example.limodriver"));
		InGame();
		Do("HUD.showLevelRateUsDialogWithDelay 0", "wait 0.1", "HUD.RateUs RateUsDialog");
		Assert.False(Shown("RateUsDialog"));
		Assert.Equal(2, Count("limodriver"));
	}

	[Fact]
	public void LoadingCyclesItsDotsUntilTheSceneIsIn()
	{
		// Steps the host one frame at a time and records the loading text until the scene changes.
		Do("MainMenus.SelectVehicle");
		var texts = new List<string>();
		while (Host.sceneName == "Loading") {
			texts.Add(Find("LoadingText").GetComponent<Text>().text);
			Host.Step();
		}
		Assert.Equal("GamePlay", Host.sceneName);
		Assert.Contains(" . ", texts);
		Assert.Contains(" .  . ", texts);
		// IndexOf returns -1 when nothing is found, so > 0 needs a single dot somewhere after the
		// double dot. That shows the dots cycle rather than only grow.
		Assert.True(texts.IndexOf(" . ", texts.IndexOf(" .  . ")) > 0);
	}
}
