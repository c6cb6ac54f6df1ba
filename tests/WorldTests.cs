/*
 * Checks in-game world behaviour by driving the scene with string commands passed to Do and then
 * reading transforms, components, audio sources or the log. The scenarios cover traffic placed
 * around the vehicle holder, a pedestrian turning to paths, and the city car halting for colliders
 * and returning to its start after being stuck. They also cover parking lot toggling, button spin
 * and dialog slide, sounds muting music, and ad networks rotating across dialogs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests : Play
{
	[Fact]
	public void TrafficStaysNearTheVehicleAndTheCityCarStopsForVehicles()
	{
		InGame();
		var holder = Find("Vehicles").transform;
		Do("wait 0.5");
		Assert.InRange(Vector3.Distance(Find("Pedestrian2").transform.position, holder.position), 10, 30);
		// Yaw is compared to two decimal places, so the expected angle is 75 exactly.
		Assert.Equal(75, Find("Pedestrian2").transform.localEulerAngles.y, 2);
		Assert.InRange(Vector3.Distance(Find("TrafficCar2").transform.position, holder.position), 10, 30);

		// A pedestrian turns to the first path it enters until it leaves it.
		var walker = Find("Pedestrian1").transform;
		Do("enter NavPath Pedestrian1");
		Assert.Equal(90, walker.localEulerAngles.y, 2);
		// Turning the path to 180 after the walker is already on it must not change the walker's
		// heading, as the next assertion shows.
		Find("NavPath").transform.localEulerAngles = new Vector3(0, 180, 0);
		Do("enter NavPath Pedestrian1");
		Assert.Equal(90, walker.localEulerAngles.y, 2);
		// Two exits match the two earlier enters, and only the fresh enter afterwards picks up the
		// path's new 180 heading.
		Do("exit NavPath Pedestrian1", "exit NavPath Pedestrian1", "enter NavPath Pedestrian1");
		Assert.Equal(180, walker.localEulerAngles.y, 2);

		var city = Find("CityCar").transform;
		Do("enter CityCar Car0Front");
		// Positions are compared as strings, so only movement visible at Vector3.ToString rounding
		// counts as a change.
		string stopped = city.position.ToString();
		Do("wait 2");
		Assert.Equal(stopped, city.position.ToString());
		Assert.False(Find("CityCarWheel0").GetComponent<Animator>().enabled);
		// Another collider inside does not let it go; the opening job's pop-up stops the time a while.
		Do("enter CityCar Pedestrian1", "wait 7.5", "MyCoroutine.PopUpHide", "wait 8");
		Assert.Equal(stopped, city.position.ToString());
		// With both colliders gone the car is still stopped after 4.9 s, but it has moved once
		// 15.1 s have passed.
		Do("exit CityCar Pedestrian1", "exit CityCar Car0Front", "wait 4.9");
		Assert.Equal(stopped, city.position.ToString());
		Do("wait 10.2");
		Assert.NotEqual(stopped, city.position.ToString());
		Assert.True(Find("CityCarWheel0").GetComponent<Animator>().enabled);

		// Stuck against traffic for 5 s, it goes back to its start.
		Do("enter CityCar TrafficCar1", "wait 5.1");
		Assert.InRange(Vector3.Distance(city.position, Find("CityCarPathPoint0").transform.position), 0, 3);
	}

	[Fact]
	public void TheParkingLotShowsAndHides()
	{
		InGame();
		Do("ParkinLotShowHide.DisableParkingLot");
		Assert.False(Shown("ParkingArea"));
		Do("ParkinLotShowHide.EnableParkingLot");
		Assert.True(Shown("ParkingArea"));
	}

	[Fact]
	public void ButtonsSpinOnceAndDialogsSlideInAndOut()
	{
		var button = Find("PlayButton").transform;
		// The spin goes on while the game is paused.
		Time.timeScale = 0;
		Do("wait 1");
		Assert.InRange(button.localEulerAngles.z, 90, 270);
		// Restored here so the waits later in this test advance normally.
		Time.timeScale = 1;

		InGame();
		var dialog = Find("PausedDialog").transform;
		Do("HUD.showLevelPausedDialogWithDelay 0", "wait 2.1", "DialogAnimation.exitAnimation", "wait 1");
		Assert.True(Shown("PausedDialog"));
		Do("wait 0.3");
		Assert.False(Shown("PausedDialog"));
		// The dialog ends off-screen, farther from its parent's origin than the screen is tall.
		Assert.True(dialog.localPosition.magnitude > Screen.height);
	}

	[Fact]
	public void FailAndCompleteSoundsMuteTheMusicUntilItIsPlayedAgain()
	{
		var music = SoundManager.Instance.musicAudioSource;
		var sound = SoundManager.Instance.soundAudioSource;
		Do("SoundManager.PlaySound 1");
		Assert.True(music.mute);
		Assert.Equal("LevelFailSound", sound.clip.name);
		Do("SoundManager.PlayMusic 1");
		Assert.False(music.mute);
		Assert.Equal("GamePlayMusic", music.clip.name);
		Do("SoundManager.PlaySound 2", "SoundManager.PlayMusic 5");
		Assert.Equal("LevelCompleteSound", sound.clip.name);
		Assert.True(music.mute);
		Do("SoundManager.PlayMusic 0", "SoundManager.PlaySound 0");
		Assert.False(music.mute);
		Assert.Equal("MainMenuMusic", music.clip.name);
		Assert.Equal("ButtonSound", sound.clip.name);
	}

	[Fact]
	public void PauseFailAndCompleteRotateTheAdNetworks()
	{
		InGame();
		Do("HUD.showLevelPausedDialog", "HUD.showLevelFailedDialog", "HUD.showLevelCompleteDialog", "HUD.showLevelPausedDialog");
		// Banner lines are dropped, so only full-screen ad shows are compared, in log order.
		var shows = log.ToString().Split('\n').Where(l => l.Contains("shown") && !l.Contains("banner")).ToArray();
		// The fourth dialog wraps around to the first network again.
		Assert.Equal(new[] { "AdMob interstitial shown", "Unity Ads ad shown", "Chartboost interstitial shown", "AdMob interstitial shown" }, shows);
	}
}
