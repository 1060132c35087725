/*
 * Drives four street missions through the Game.Do command script and checks GameManager state,
 * popup text, money and saved PlayerPrefs after each step. Every test starts from
 * Game.SecondStart, triggers or clicks a mission starter, accepts it in the popup, then plays it
 * out to a reward or a failure. FightItOut is the shared firing loop for the shootout and the
 * building take-over. Each test ends by asserting Engine.errors is empty, so any logged error
 * fails it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Car robbery, package, shootout and building take-over, and their failure paths.</summary>
public class StreetMissionTests
{

	/// <summary>
	/// The assertions match prefixes or substrings of this label text, so only the wording they
	/// name is pinned down.
	/// </summary>
	static string Popup(GameManager gm) { return gm.POPM.Txt.text; }

	/// <summary>Fires until the gangsters are dead or the player is (at most 60 presses).</summary>
	static void FightItOut(GameManager gm)
	{
		// Each press is followed by 0.3 s of game time, so 60 presses span at most 18 s before the
		// loop gives up.
		for (int i = 0; i < 60 && gm.GangstersToKill > 0 && gm.PM.PlayerHealth > 0; i++)
			Game.Do("click ThirdPersonController FireWeaponButton", "wait 0.3");
	}

	[Fact]
	public void TheWantedCarParkedInTheDeliverySpotPaysItsRewardWhenThePlayerGetsOut()
	{
		var gm = Game.SecondStart();
		Game.Do("trigger ThirdPersonController StartMission_StealCar");
		Assert.StartsWith("Steal this type of car", Popup(gm));
		// The car type is set after the accept, so 10 is the value in force when the player gets
		// into PlayerCarGO_10 below.
		Game.Do("click PopMenu Click_Accept", "set GameManager GameManager.CarTypeToSteal 10");
		Assert.True(gm.HasMission);
		// Type 1 is the car robbery; the quit test checks it drops back to 0.
		Assert.Equal(1, gm.CurrentMissionType);

		// Standing at 2,0,0 puts the player within reach of the owned car's door, and 5.5 s lets
		// the enter animation finish before the car is judged the wanted one.
		Game.Do("set ThirdPersonController Transform.position 2,0,0", "click GameManager EnterExitVehicle", "wait 5.5");
		Assert.Contains("You got the car i want", Popup(gm));
		Assert.True(gm.CarDeliverySpot.activeSelf);
		Assert.True(gm.IsDrivingMissionCar);

		// The second of the two spots is lit: it is named by its parent.
		Assert.Same(Program.Find("DeliverySpot_2/CarDeliverySpot"), gm.CarDeliverySpot);
		// The menu is closed first so the next popup read is the dealer message, and the 0.1 s
		// wait comes before CarParkedInPlace is checked.
		Game.Do("click PopMenu CloseMenu", "trigger PlayerCarGO_10 DeliverySpot_2/CarDeliverySpot", "wait 0.1");
		Assert.True(gm.CarParkedInPlace);
		Assert.StartsWith("You are at the dealer.", Popup(gm));
		// Leaving clears CarParkedInPlace and re-entering sets it again, so the flag follows the
		// car in and out rather than being set once.
		Game.Do("click PopMenu CloseMenu", "untrigger PlayerCarGO_10 DeliverySpot_2/CarDeliverySpot");
		Assert.False(gm.CarParkedInPlace);
		Game.Do("trigger PlayerCarGO_10 DeliverySpot_2/CarDeliverySpot", "wait 0.1", "click PopMenu CloseMenu");
		Assert.True(gm.CarParkedInPlace);

		// Getting out while parked is what pays: 350 equals the car's CarReward and is both added
		// to Money and saved under the "Money" key.
		Game.Do("click GameManager EnterExitVehicle", "wait 5.5");
		Assert.Equal(350, gm.PlayerCar.GetComponent<PlayerCar>().CarReward);
		Assert.Equal(350, gm.Money);
		Assert.Equal(350, PlayerPrefs.GetInt("Money"));
		Assert.Equal(2, gm.PM.Player_Level); // 350 XP is past the 25 of level 1
		Assert.Contains("Reward: $350", Popup(gm));
		Assert.False(gm.HasMission);
		Assert.False(gm.CarDeliverySpot.activeSelf);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void ThePackagePickedUpAndBroughtToTheLitSpotPays15()
	{
		var gm = Game.SecondStart();
		Game.Do("trigger ThirdPersonController StartMission_Package", "click PopMenu Click_Accept");
		// Single fails the test unless exactly one package clone was spawned.
		var package = Engine.Objects.Single(g => g.name.StartsWith("Package_") && g.name.EndsWith("(Clone)"));
		// The package sits one unit above the lit spot: a spot at (x, y, z) gives a package at (x,
		// y + 1, z).
		Assert.Equal(gm.PackageDeliverySpot.transform.position + Vector3.up, package.transform.position);
		Assert.True(gm.PackageDeliverySpot.activeSelf);

		Game.Do("trigger ThirdPersonController " + package.name);
		Assert.True(gm.HasPackage);
		// Assert.False on a Unity object uses its bool conversion, which is false once the object
		// is destroyed, so this checks pickup destroyed the package.
		Assert.False(package);
		Assert.StartsWith("Well done!\nYou got the package.", Popup(gm));
		// Held in a local so the same object can be checked inactive after delivery.
		var spot = gm.PackageDeliverySpot;
		Assert.True(spot.activeSelf);

		Game.Do("click PopMenu CloseMenu", "trigger ThirdPersonController " + spot.name);
		// Money starts at 0 after SecondStart, so 15 is the whole package reward.
		Assert.Equal(15, gm.Money);
		Assert.Contains("Reward: $15", Popup(gm));
		Assert.False(gm.HasMission);
		Assert.False(spot.activeSelf);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void QuittingACarRobberyOrAPackageMissionFailsItAndClearsItsMarks()
	{
		var gm = Game.SecondStart();
		// Reaches the same point as the car test: mission accepted, car type 10, player in the car
		// and the first popup closed.
		Game.Do("trigger ThirdPersonController StartMission_StealCar", "click PopMenu Click_Accept", "set GameManager GameManager.CarTypeToSteal 10",
			"set ThirdPersonController Transform.position 2,0,0", "click GameManager EnterExitVehicle", "wait 5.5", "click PopMenu CloseMenu");
		// The lit spot is held so its state can be read after the quit.
		var spot = gm.CarDeliverySpot;
		Game.Do("click GameManager QuitMission");
		Assert.False(gm.HasMission);
		Assert.Equal(0, gm.CurrentMissionType);
		Assert.False(spot.activeSelf);
		Assert.False(gm.PM.CanEnterExitBuilding);

		// The package mission is started straight after the quit, by a GameManager click rather
		// than a trigger.
		Game.Do("click GameManager StartMission_Package", "click PopMenu Click_Accept");
		var package = gm.TargetPackage;
		Game.Do("click GameManager QuitMission");
		Assert.False(gm.HasMission);
		// Destroyed-object check again: quitting removes the spawned package.
		Assert.False(package);
		// Every entry of PackageSpawnArray must be inactive, not just the one that was lit.
		Assert.DoesNotContain(gm.PackageSpawnArray, p => p.activeSelf);
		Assert.Equal(0, gm.Money);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void AShootoutPutsThePlayerInTheAreaAndKillingAllGangstersPays10EachButTheLastThen30()
	{
		var gm = Game.SecondStart();
		// An area with a single enemy layout uses that one.
		Game.Get<BuildingAreaScript>("BuildingArea_1_1").Setups = new[] { Program.Find("BuildingArea_1_1/Setup_1") };
		Game.Do("trigger ThirdPersonController StartMission_ShootoutBar");
		Assert.Contains("gangster hideout", Popup(gm));
		Game.Do("click PopMenu Click_Accept");
		Assert.True(Program.Find("BuildingArea_1_1/Setup_1").activeSelf);
		Assert.True(gm.IsInsideBuilding);
		Assert.True(gm.PM.CombatMode);
		// Precision 0 compares after rounding to whole numbers, so any z that rounds to 500
		// passes.
		Assert.Equal(500, Program.Find("ThirdPersonController").transform.position.z, 0);
		Assert.Equal(3, gm.PM.CurrentBuilding.EnemyGangsters.Count);
		Assert.Equal(3, gm.GangstersToKill);

		Game.Do("wait 1.1");
		FightItOut(gm);
		Assert.Equal(0, gm.GangstersToKill);
		// Worked numbers: of 3 gangsters the first two pay $10 each for $20; the last pays nothing
		// at once, and 2.1 s later the $30 completion reward brings Money to $50.
		Assert.Equal(20, gm.Money);
		Game.Do("wait 2.1");
		Assert.Equal(50, gm.Money);
		Assert.Contains("Reward: $30", Popup(gm));
		Assert.False(gm.HasMission);
		Assert.False(gm.PM.CombatMode);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void GangstersShootThePlayerDownAndBothWaysOutOfMissionFailedEndTheShootout()
	{
		var gm = Game.SecondStart();
		// The same death is played twice to leave the failure popup two ways: run 0 by CloseMenu,
		// run 1 through the revive offer and Decline.
		for (int run = 0; run < 2; run++)
		{
			Game.Do("wait 3.1", "trigger ThirdPersonController StartMission_ShootoutBar", "click PopMenu Click_Accept");
			Assert.True(gm.HasMission);
			// Armour is set to 5 so the test also checks it is used up before health reaches 0.
			gm.PM.BodyArmor = 5;
			// Waits in 1 s steps for up to 120 s, ending early once health is 0.
			for (int i = 0; i < 120 && gm.PM.PlayerHealth > 0; i++) Game.Do("wait 1");
			Assert.Equal(0, gm.PM.BodyArmor);
			Assert.Equal(0, gm.PM.PlayerHealth);
			Assert.StartsWith("Mission failed!", Popup(gm));
			// Only Continue is shown on the failure popup.
			Assert.True(gm.POPM.ContinueButton.activeSelf);
			Assert.False(gm.POPM.AcceptButton.activeSelf);

			if (run == 0) Game.Do("click PopMenu CloseMenu");
			else
			{
				// The hidden accept of "Mission failed!" offers a revive, which grants nothing; declining it fails the shootout.
				Game.Do("click PopMenu Click_Accept");
				Assert.StartsWith("You can revive", Popup(gm));
				Assert.True(gm.HasMission);
				Game.Do("click PopMenu Click_Decline");
			}
			Assert.False(gm.HasMission);
			Assert.False(gm.IsInsideBuilding);
			// Continue leaves the pause menu open; after the revive offer the same PauseGame toggles the pause off.
			Assert.Equal(run == 0, gm.Paused);
			Assert.Equal(run == 0, gm.PauseMenu.activeSelf);
			// Either exit leaves the player at the building's z, outside the shootout area.
			Assert.Equal(gm.PM.CurrentBuilding.transform.position.z, Program.Find("ThirdPersonController").transform.position.z);
			// Run 0 toggles the pause off here so run 1 starts unpaused.
			if (run == 0) Game.Do("click GameManager PauseGame");
		}
		// Neither failed shootout pays anything.
		Assert.Equal(0, gm.Money);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void ABuildingTakenOverBecomesThePlayersCanNoLongerBeEnteredAndIsListedAfterARestart()
	{
		var gm = Game.SecondStart();
		var building = Program.Find("Building_1");
		// The building itself is triggered; no mission starter is involved.
		Game.Do("trigger ThirdPersonController Building_1");
		Assert.StartsWith("This building is guarded by an enemy family.", Popup(gm));
		Game.Do("click PopMenu Click_Accept", "wait 1.1");
		Assert.True(gm.BuildingTakeOver);
		Assert.Equal(3, gm.GangstersToKill);
		FightItOut(gm);
		Game.Do("wait 2.1");
		// The take-over is the same three-gangster fight as the shootout, with a different final
		// bonus.
		Assert.Equal(35, gm.Money); // $10 + $10, then the $15 bonus
		// Ownership shows in three places: OwnedBy set to 1, mesh and collider turned off, and the
		// owner saved under "Building_1_OwnedBy".
		Assert.Equal(1, building.GetComponent<BuildingScript>().OwnedBy);
		Assert.False(building.GetComponent<MeshRenderer>().enabled);
		Assert.False(building.GetComponent<BoxCollider>().enabled);
		Assert.Equal(1, PlayerPrefs.GetInt("Building_1_OwnedBy"));

		Game.Do("click PopMenu CloseMenu", "trigger ThirdPersonController BuildingArea_1_1/ExitBuildingArea");
		Assert.False(gm.IsInsideBuilding);
		// ExitBuildingArea puts the player at (30, 0.11, 60).
		Assert.Equal(new Vector3(30, 0.11f, 60), Program.Find("ThirdPersonController").transform.position);

		// Owned, its collider off: walking into it does nothing.
		Assert.Equal("Building_1 has no collider in effect: nothing touches.\n", Game.Do("wait 3.1", "trigger ThirdPersonController Building_1"));
		Assert.False(gm.IsInsideBuilding);
		Assert.False(gm.POPM.PopOpen);
		Assert.Empty(Engine.errors);

		// After a quit and restart BuildingManager lists exactly Building_1 as player-owned,
		// matching the key saved above.
		Game.Quit();
		Game.Restart();
		Assert.Equal(new[] { "Building_1" }, Game.Get<BuildingManager>("BuildingManager").PlayerOwnedBuildings.Select(b => b.name));
	}
}
