// AiManager cars and pedestrians drive, turn at waypoints, stop for what is ahead, crash and idle on
// collisions, pay the player's car $1, and the LOD scripts pause and resume them.
using UnityEngine;
using Xunit;

public class TrafficTests
{
	static AiManager Ai(string name) { return Game.Get<AiManager>(name); }
	static Transform At(string name) { return Program.Find(name).transform; }

	[Fact]
	public void CarsDriveAndTurnTowardTheNextWaypointByTheSignedAngle()
	{
		Game.New();
		Game.Do("wait 2");
		Assert.True(At("AiCar_1").position.z > 22);
		Assert.False(Ai("AiCar_3").enabled);
		Assert.False(Ai("AiCar_Parked").enabled);

		// Heading north at AiWaypoint_1 the next one (west) lies to the left; heading east at AiWaypoint_2 the next
		// one (south) lies to the right. Each turns TurningSpeed (2) degrees a frame, then looks at it.
		Game.Do("set AiCar_1 Transform.position -8,0,59", "set AiCar_2 Transform.position -49,0,60", "set AiCar_2 Transform.eulerAngles 0,90,0",
			"trigger AiCar_1 AiWaypoint_1");
		Assert.Equal(358, At("AiCar_1").eulerAngles.y, 1);
		Game.Do("trigger AiCar_2 AiWaypoint_2");
		Assert.Equal(92, At("AiCar_2").eulerAngles.y, 1);
		Game.Do("wait 1");
		Assert.True(Vector3.Angle(At("AiCar_1").forward, At("AiWaypoint_2").position - At("AiCar_1").position) < 1);
		Assert.True(Vector3.Angle(At("AiCar_2").forward, At("AiWaypoint_3").position - At("AiCar_2").position) < 1);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void AForkWaypointPicksEitherLinkAtRandom()
	{
		Game.New(3);
		var picked = new System.Collections.Generic.SortedSet<string>();
		for (int i = 0; i < 8; i++)
		{
			Game.Do("trigger AiCar_1 AiWaypoint_4");
			picked.Add(Game.Get<WaypointInfo>("AiWaypoint_4").NextWaypoint.name);
			Game.Do("trigger AiCar_1 AiWaypoint_3");
		}
		Assert.Equal(new[] { "AiWaypoint_1", "AiWaypoint_5" }, picked);
	}

	[Fact]
	public void ThePlayersCarPaysOneAndCrashesACarThatTheCarBehindStopsFor()
	{
		var gm = Game.New();
		Game.Do("wait 1.2");
		var shown = Game.Do("collide PlayerCarGO_10 AiCar_2", "show");
		Assert.Equal(1, gm.Money);
		Assert.Contains("$1", shown);
		Assert.Equal("CarHonkSound", Game.Get<AudioSource>("SoundManager").lastOneShot.name);
		Assert.True(Program.Find("AiCar_2/EngineSmokeParticles").activeSelf);

		// It slows to a stop and crashes; a crashed car pays nothing more.
		Game.Do("wait 1");
		Assert.True(Ai("AiCar_2").CrashedOrStopped);
		Assert.Equal(0, Ai("AiCar_2").CurrentSpeed);
		Game.Do("collide PlayerCarGO_10 AiCar_2");
		Assert.Equal(1, gm.Money);

		// The car behind comes up and stops within 10 of it.
		Game.Do("wait 5");
		Assert.Equal(0, Ai("AiCar_1").CurrentSpeed);
		float gap = At("AiCar_2").position.z - At("AiCar_1").position.z;
		Assert.InRange(gap, 4, 10);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void ACarKnocksDownAPedestrianAndBumpedPedestriansStandIdle()
	{
		Game.New();
		Game.Do("wait 1.2", "collide AiCar_1 AiPedestrian_1");
		var ped = Ai("AiPedestrian_1");
		Assert.True(ped.CrashedOrStopped);
		Assert.True(ped.RB.useGravity);
		Assert.False(Ai("AiCar_1").CrashedOrStopped);
		Assert.True(Program.Find("AiPedestrian_1/Pedestrian").GetComponent<Animation>().IsPlaying("death backward"));
		Game.Do("wait 0.1");
		Assert.False(Program.Find("AiPedestrian_1/CollidersHolder").activeSelf);

		// The player walking into one: a remark, and it stands idle.
		var shown = Game.Do("collide ThirdPersonController AiPedestrian_2", "show");
		Assert.Matches("Hey!|Watch it!|Watch out!|Look out!", shown);
		Assert.True(Ai("AiPedestrian_2").ParkedOrIdle);
		Assert.False(Ai("AiPedestrian_2").enabled);
		Assert.True(Program.Find("AiPedestrian_2/Pedestrian").GetComponent<Animation>().IsPlaying("idle1"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void TheLodScriptsPauseHiddenAiAtLevelMinusOneAndResumeItWhenShown()
	{
		Game.New();
		Game.Do("wait 1.2");
		foreach (var (ai, shownLod, level) in new[] { ("AiCar_1", "LOD2", 2), ("AiCar_2", "LOD2", 2), ("AiPedestrian_2", "LOD1", 1) })
		{
			Game.Do("set " + ai + " LodObjectReplacement.CurrentLodLevel " + level, "active " + ai + "/" + shownLod + " true",
				"set " + ai + " LodObjectReplacement.CurrentLodLevel -1", "active " + ai + "/" + shownLod + " false");
			Assert.False(Ai(ai).enabled);
			var stopped = At(ai).position;
			Game.Do("wait 0.5");
			Assert.Equal(stopped, At(ai).position);
			Game.Do("set " + ai + " LodObjectReplacement.CurrentLodLevel " + level, "active " + ai + "/" + shownLod + " true", "wait 0.5");
			Assert.True(Ai(ai).enabled);
			Assert.NotEqual(stopped, At(ai).position);
		}

		// The older pedestrian script resumes only when its far LOD (level 1) shows.
		var ped = Game.Get<AiPedestrianScript>("Pedestrian_1");
		Game.Do("set Pedestrian_1 LodObjectReplacement.CurrentLodLevel -1", "active Pedestrian_1/PedestrianWithAnimationsLOD true",
			"active Pedestrian_1/PedestrianWithAnimationsLOD false");
		Assert.False(ped.enabled);
		Assert.False(ped.ColliderHolder.activeSelf);
		Game.Do("active Pedestrian_1/PedestrianWithAnimationsLOD true");
		Assert.False(ped.enabled);
		Game.Do("active Pedestrian_1/PedestrianWithAnimationsLOD false", "set Pedestrian_1 LodObjectReplacement.CurrentLodLevel 1",
			"active Pedestrian_1/PedestrianWithAnimationsLOD true");
		Assert.True(ped.enabled);
		Assert.True(ped.ColliderHolder.activeSelf);

		// A car beyond 80 at the start is paused until it shows.
		Game.Do("set AiCar_3 LodObjectReplacement.CurrentLodLevel 2", "active AiCar_3/LOD2 true");
		Assert.True(Ai("AiCar_3").enabled);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void ACarHiddenFarFromThePlayerGoesBackToItsStartRoadAndADeadPedestrianStandsAndWalksAgain()
	{
		Game.New();
		Game.Do("wait 1.2", "collide AiCar_2 AiPedestrian_1");
		Game.Do("wait 2", "set ThirdPersonController Transform.position 0,0,-100", "set AiCar_1 Transform.eulerAngles 0,90,0",
			"set AiCar_1 LodObjectReplacement.CurrentLodLevel 2", "active AiCar_1/LOD2 true",
			"set AiCar_1 LodObjectReplacement.CurrentLodLevel -1", "active AiCar_1/LOD2 false");
		var car = At("AiCar_1");
		Assert.Equal(0, car.eulerAngles.y, 1);
		Assert.Equal(-8, car.position.x, 2);
		Assert.InRange(car.position.z, 20, 70);

		// The knocked-down pedestrian, hidden, is reset with both tipping rotations frozen.
		Game.Do("set AiPedestrian_1 LodObjectReplacement.CurrentLodLevel 1", "active AiPedestrian_1/LOD1 true",
			"set AiPedestrian_1 LodObjectReplacement.CurrentLodLevel -1", "active AiPedestrian_1/LOD1 false");
		Assert.Equal(RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ, Ai("AiPedestrian_1").RB.constraints);

		// One of the older script falls, and 3 s later it is reset walking in a looping clip.
		Game.Do("click Pedestrian_1 DeathFunction", "wait 3.2");
		var walker = Program.Find("Pedestrian_1/PedestrianWithAnimations").GetComponent<Animation>();
		Assert.False(Game.Get<AiPedestrianScript>("Pedestrian_1").Dead);
		Assert.True(walker.IsPlaying("walk"));
		Assert.Equal(WrapMode.Loop, walker.wrapMode);
		Assert.Empty(Engine.errors);
	}
}
