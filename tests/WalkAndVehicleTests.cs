/*
 * Checks the player's movement on foot and the ways into and out of vehicles, each test driven by
 * Game.Do commands from Game.SecondStart. The first test sets PlayerManager.Lv to 1 and later 0
 * and reads position, animator flags and the tired state. The rest place the player at fixed spots
 * beside the owned car, a parked AI car or a motorcycle, press EnterExitVehicle, wait out the
 * animation, and check the movement mode (1 on foot, 2 driving), which object is PlayerGameObject
 * and which controls are shown.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Walking and running on the joystick, and getting in and out of vehicles.</summary>
public class WalkAndVehicleTests
{
	static Vector3 Position(string name) { return Program.Find(name).transform.position; }

	[Fact]
	public void RunningDrainsStaminaUntilTiredThenWalksAndRestRefills()
	{
		var gm = Game.SecondStart();
		var animator = Game.Get<Animator>("ThirdPersonController");
		// With Lv at 1 the player runs: z reaches 6 after 1 s, about 6 units a second.
		Game.Do("set ThirdPersonController PlayerManager.Lv 1", "wait 1");
		Assert.Equal(6, Position("ThirdPersonController").z, 1);
		Assert.True(animator.GetBool("Run"));
		Assert.Equal(0.9f, gm.PM.UIS.value, 1);
		Assert.False(gm.PM.PlayerTired);

		// Tiredness sets in after 10.1 s of running in all, with the low-energy sound played.
		Game.Do("wait 9.1");
		Assert.True(gm.PM.PlayerTired);
		Assert.Contains(Program.Find("SoundManager").GetComponents<AudioSource>(), a => a.lastOneShot == gm.SM.LowEnergySound);
		float z = Position("ThirdPersonController").z;
		Game.Do("wait 1");
		// Tired, the player covers 3 units in 1 s, half the running pace of 6, and switches to the
		// Walk flag.
		Assert.Equal(z + 3, Position("ThirdPersonController").z, 1);
		Assert.True(animator.GetBool("Walk"));
		Assert.False(animator.GetBool("Run"));

		// Lv at 0 and 5 s of rest bring the idle flag and clear the tired state.
		Game.Do("set ThirdPersonController PlayerManager.Lv 0", "wait 5");
		Assert.True(animator.GetBool("Idle"));
		Assert.False(gm.PM.PlayerTired);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void TheOwnedCarIsEnteredAtTheDoorOpensItShowsTheLogoAndIsLeftOnlyBelowSpeed02()
	{
		var gm = Game.SecondStart();
		var car = gm.PlayerCar;
		var door = car.GetComponent<PlayerCar>().CarDoor.transform;
		// From 2,0,0 the player is within reach of the door, so the press starts the enter
		// animation at once and shows the logo.
		Game.Do("set ThirdPersonController Transform.position 2,0,0", "click GameManager EnterExitVehicle");
		Assert.True(gm.CarLogo.gameObject.activeSelf);
		Assert.True(gm.PM.PlayingEnterExitCarAnimation);
		Game.Do("wait 2");
		// At 2 s the door is mid-swing, 66 to 71 degrees; by 5.5 s it is back near 0 and its
		// animation flag is off.
		Assert.InRange(door.localEulerAngles.y, 66, 71);
		Game.Do("wait 3.5");
		Assert.InRange(door.localEulerAngles.y, 0, 3);
		Assert.False(door.GetComponent<OpenCarDoor>().StartAnimation);
		Assert.Equal(2, gm.PM.PlayerMovementMode);
		Assert.Same(car, gm.PlayerGameObject);
		Assert.True(gm.DrivingControls.activeSelf);
		Assert.False(gm.WalkingControls.activeSelf);
		Assert.False(Program.Find("ThirdPersonController").activeSelf);
		Assert.True(car.GetComponent<RCCCarControllerV2>().enabled);
		Assert.False(gm.CarLogo.gameObject.activeSelf);

		// The rule: a car is left only below speed 0.2.
		Game.Do("set PlayerCarGO_10 RCCCarControllerV2.speed 0.2", "click GameManager EnterExitVehicle", "wait 6");
		Assert.Equal(2, gm.PM.PlayerMovementMode);
		Game.Do("set PlayerCarGO_10 RCCCarControllerV2.speed 0.19", "click GameManager EnterExitVehicle", "wait 6");
		Assert.Equal(1, gm.PM.PlayerMovementMode);
		Assert.Same(gm.PlayerCharacter, gm.PlayerGameObject);
		Assert.True(gm.WalkingControls.activeSelf);
		Assert.False(car.GetComponent<RCCCarControllerV2>().enabled);
		// Exit puts the player back at the entry spot but with y 0.11.
		Assert.Equal(new Vector3(2, 0.11f, 0), Position("ThirdPersonController"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void FromTheFarSideThePlayerWalksTheWaypointsRoundTheCarAndExitCarNowPutsHimBeside()
	{
		var gm = Game.SecondStart();
		// From 6,0,0, the far side, the press sets a four-waypoint route round the car instead of
		// entering at once.
		Game.Do("set ThirdPersonController Transform.position 6,0,0", "click GameManager EnterExitVehicle");
		Assert.Equal(new[] { "CWP_1", "CWP_2A", "CWP_3A", "CWP_4" }, gm.PM.TPU.PlayerWaypoints.Select(w => w.name));
		Game.Do("wait 1");
		Assert.True(gm.PM.TPU.WalkingWaypoints);
		Assert.Equal(1, gm.PM.PlayerMovementMode);
		// After 1 s plus 8 s the route is done and the player is driving.
		Game.Do("wait 8");
		Assert.False(gm.PM.TPU.WalkingWaypoints);
		Assert.Equal(2, gm.PM.PlayerMovementMode);

		// ExitCarNOW with true needs no wait: mode 1 and the spot of a normal exit immediately.
		Game.Do("click GameManager ExitCarNOW true");
		Assert.Equal(1, gm.PM.PlayerMovementMode);
		Assert.True(Program.Find("ThirdPersonController").activeSelf);
		Assert.Equal(new Vector3(2, 0.11f, 0), Position("ThirdPersonController"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void AnAiCarWithin3IsReplacedByADrivableCopyThatCanBeTakenAgain()
	{
		var gm = Game.SecondStart();
		// Near AiCar_Parked the press removes it, spawns Car_3(Clone) and makes that copy the only
		// entry of PlayerCars.
		Game.Do("set ThirdPersonController Transform.position -14.5,0,12", "click GameManager EnterExitVehicle");
		var copy = Program.Find("Car_3(Clone)");
		Assert.NotNull(copy);
		Assert.Null(Program.Find("AiCar_Parked"));
		Assert.Equal(new[] { copy }, gm.PM.PlayerCars);
		Game.Do("wait 5.5");
		Assert.Equal(2, gm.PM.PlayerMovementMode);
		Assert.Same(copy, gm.PlayerGameObject);
		Assert.Equal(0, gm.Money); // the $25 for CarType 9 or lower is never paid (see the closing note)

		// Getting out and back in from a nearby spot takes the same copy again, not a new clone.
		Game.Do("click GameManager EnterExitVehicle", "wait 6", "set ThirdPersonController Transform.position -13.4,0,12.4",
			"click GameManager EnterExitVehicle", "wait 5.5");
		Assert.Equal(2, gm.PM.PlayerMovementMode);
		Assert.Same(copy, gm.PlayerGameObject);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void AMotorcycleWithItsRiderIsTakenOverAndLaterMounted()
	{
		var gm = Game.SecondStart();
		// Beside the motorcycle the press starts the take-over: the player object is hidden, the
		// new rider plays HarleyTakeOver and the old rider falls.
		Game.Do("set ThirdPersonController Transform.position -20,0,12", "click GameManager EnterExitVehicle");
		var bike = Program.Find("Car_16(Clone)").GetComponent<PlayerCar>();
		var kenzo = bike.BikeKenzo.GetComponent<Animator>();
		Assert.True(kenzo.GetBool("HarleyTakeOver"));
		Assert.True(bike.BikeGuy.GetComponent<Animator>().GetBool("Fall"));
		Assert.False(Program.Find("ThirdPersonController").activeSelf);
		// 1.6 s ends the take-over: the flag clears, the old rider is gone and the bike is
		// PlayerGameObject.
		Game.Do("wait 1.6");
		Assert.False(kenzo.GetBool("HarleyTakeOver"));
		Assert.False(bike.BikeGuy.activeSelf);
		Assert.Equal(2, gm.PM.PlayerMovementMode);
		Assert.Same(bike.gameObject, gm.PlayerGameObject);

		// Dismounting plays HarleyMountReverse and after 1.6 s leaves the player at (-19, 0.11,
		// 12); pressing again mounts with HarleyMount.
		Game.Do("click GameManager EnterExitVehicle");
		Assert.True(kenzo.GetBool("HarleyMountReverse"));
		Game.Do("wait 1.6");
		Assert.Equal(1, gm.PM.PlayerMovementMode);
		Assert.False(bike.BikeKenzo.activeSelf);
		Assert.Equal(new Vector3(-19, 0.11f, 12), Position("ThirdPersonController"));
		Game.Do("click GameManager EnterExitVehicle");
		Assert.True(kenzo.GetBool("HarleyMount"));
		Game.Do("wait 1.6");
		Assert.Equal(2, gm.PM.PlayerMovementMode);
		Assert.Empty(Engine.errors);
	}
}
