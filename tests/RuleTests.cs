/*
 * Checks rules that hold apart from the menus: how jobs are drawn, when completing a level unlocks
 * the next, how seats and doors are assigned, and how the parking meter fills.
 */
using System.Linq;
using System.Threading.Tasks;
using Xunit;

public class RuleTests : Play
{
	[Fact]
	public void JobsAreDrawnFromTwoToFourWithoutRepeatsUntilAllAreUsed()
	{
		InGame();
		var jobs = Get<MyCoroutine>();
		// The opening draw gives job 11 and leaves the used list untouched.
		jobs.MyRandomNumber(true);
		Assert.Equal(11, jobs.randomNumber);
		Assert.Empty(jobs.randomNumbersList);
		for (int i = 0; i < 3; i++)
			Do("MyCoroutine.MyRandomNumber false");
		// Three draws use 2, 3 and 4 once each. The fourth finds all of them used, restarts the
		// list with its new pick and offers a vehicle change with no resume button.
		Assert.Equal(new[] { 2, 3, 4 }, jobs.randomNumbersList.OrderBy(n => n));
		Assert.False(Shown("ChangeVehicleDialog"));
		Do("MyCoroutine.MyRandomNumber false");
		Assert.Single(jobs.randomNumbersList);
		Assert.Equal(jobs.randomNumber, jobs.randomNumbersList[0]);
		Assert.True(Shown("ChangeVehicleDialog"));
		Assert.False(Find("ResumeButton").activeSelf);
	}

	[Fact]
	public void CompletingUnlocksOnlyFromTheHighestUnlockedLevelBelowNine()
	{
		// Completing level 2 while level 5 is unlocked changes neither progress nor coins, and
		// offers the rate-us dialog. At level 9 nothing unlocks, rate-us is not offered and next
		// level returns to the main menu.
		GameContants.UnlockedLevel = 5;
		GameContants.currentLevel = 2;
		InGame();
		Assert.Contains("RateUsText \"Do you want to rate us?\"", Do("HUD.showLevelCompleteDialogWithDelay 0", "wait 0.1"));
		Assert.Equal(5, GameContants.UnlockedLevel);
		Assert.Equal(500, GameContants.coinsInHand);

		GameContants.UnlockedLevel = GameContants.currentLevel = 9;
		Do("HUD.gameResumed", "HUD.showLevelCompleteDialogWithDelay 0", "wait 0.1");
		Assert.Equal(9, GameContants.UnlockedLevel);
		Assert.Equal(500, GameContants.coinsInHand);
		Assert.False(Shown("RateUsDialog"));
		Do("HUD.showNextLevel", "wait 1");
		Assert.Equal("MainMenu", UnityEngine.Host.sceneName);
	}

	[Fact]
	public async Task PassengersTakeEverySeatOfTheVehicle()
	{
		InGame();
		var vehicle = Find("Car0").GetComponent<VehicleController>();
		// A third passenger gets the third seat, and the search for a free one ends.
		var seats = Task.Run(() => Enumerable.Range(0, 3).Select(i => vehicle.getInSideTheVehiclePath().name).ToArray());
		Assert.Same(seats, await Task.WhenAny(seats, Task.Delay(2000)));
		Assert.Equal(new[] { "Seat0", "Seat1", "Seat2" }, (await seats).OrderBy(n => n));
	}

	[Fact]
	public void DoorsSplitIntoAFirstHalfAndTheRest()
	{
		InGame();
		var vehicle = Find("Car0").GetComponent<VehicleController>();
		// With three doors, the first half is one door, which gets the left controller.
		vehicle.doors = vehicle.doors.Take(3).ToArray();
		vehicle.OpenDoors();
		Assert.Equal(new[] { "DoorOpenLeft", "DoorOpenRight", "DoorOpenRight" }, Doors(vehicle.gameObject));
	}

	[Fact]
	public void TheMeterFillsByItsShareAndHidesAtZero()
	{
		InGame();
		var hud = Get<HUD>();
		// 3 of 6 fills half the meter, and a share of 0 hides it.
		hud.FilledParkingSprite(3, 6);
		Assert.Equal(0.5f, hud.parkingSprite.fillAmount);
		Assert.True(Shown("ParkingMeter"));
		hud.FilledParkingSprite(0, 5);
		Assert.False(Shown("ParkingMeter"));
	}
}
