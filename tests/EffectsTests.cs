// Pickups, cameras and effects, links/ads/rating/quit, notifications and the car touch buttons;
// and BuildingManager's list of owned buildings at the start.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class EffectsTests
{
	/// <summary>
	/// Throws if Program.Find gives null, since .transform is read on the result.
	/// </summary>
	static Transform At(string name) { return Program.Find(name).transform; }

	/// <summary>A second start: no tutorial.</summary>
	static GameManager Started()
	{
		Game.New();
		Game.Quit();
		return Game.Restart();
	}

	/// <summary>Accepts a package mission and returns the package to pick up.</summary>
	static GameObject AcceptPackageMission(GameManager gm)
	{
		// Triggering the mission start with the player and accepting the pop-up sets
		// TargetPackage, which is returned.
		Game.Do("wait 1.2", "trigger ThirdPersonController StartMission_Package", "click PopMenu Click_Accept");
		return gm.TargetPackage;
	}

	[Fact]
	public void TheSuitcasePaysAndGoesAndThePhoneBoothOpensTheMissionsMenu()
	{
		var gm = Game.New();
		// The suitcase pays 25 at once: the money, its label, a floating "$25", the suitcase
		// removed and the value saved to PlayerPrefs.
		var shown = Game.Do("wait 1.2", "trigger ThirdPersonController Suitcase", "show");
		Assert.Equal(25, gm.Money);
		Assert.Contains("MoneyLabel: 25", shown);
		Assert.Contains("$25", shown);
		Assert.Null(Program.Find("Suitcase"));
		Assert.Equal(25, PlayerPrefs.GetInt("Money"));

		Game.Do("trigger ThirdPersonController PhoneBoothMissions");
		Assert.True(Program.Find("MissionsMenu").activeSelf);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void TheWalkingCameraFollowsThePlayerAndTheCarCameraTheCar()
	{
		var gm = Started();
		Game.Do("wait 1.2", "set ThirdPersonController Transform.position 0,0,10", "wait 0.1");
		// With the player at z 10, the walking camera stands 5 behind and 1 up; SetCamera 3 below
		// raises it to 2 up.
		Assert.Equal(new Vector3(0, 1, 5), At("GameCamera").position);
		Game.Do("click GameManager SetCamera 3");
		Assert.Equal(new Vector3(0, 2, 5), At("GameCamera").position);

		// This position puts the player next to the owned car so EnterExitVehicle can reach it; 2
		// seconds let the entry finish.
		Game.Do("set ThirdPersonController Transform.position 2.6,0,0.4", "click GameManager EnterExitVehicle", "wait 2");
		Assert.Same(gm.PlayerCar.transform, gm.GameCamera.playerCar);
		Game.Do("click GameManager SetCamera 2", "set PlayerCarGO_10 Transform.position 4,0,20", "wait 0.1");
		Assert.False(Game.Get<GameCameraScript>("GameCamera").enabled);
		// The stub car camera sits at car - forward * distance + up * height; with the car at z 20
		// facing +z, z 13 and y 2.5 mean distance 7 and height 2.5, and z 17 after SetCamera 4
		// means distance 3.
		Assert.Equal(new Vector3(4, 2.5f, 13), At("GameCamera").position);
		Game.Do("click GameManager SetCamera 4");
		Assert.Equal(new Vector3(4, 2.5f, 17), At("GameCamera").position);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void SmoothFollowAndFollowKeepUpWithThePlayer()
	{
		Game.New();
		Game.Do("set ThirdPersonController Transform.position 30,0,30", "wait 3");
		var follow = At("FollowCamera");
		// After 3 seconds the follow camera is 10 behind the player on z, about 5 up, and looks at
		// the point 1 above the player; the minimap camera is 50 straight above.
		Assert.Equal(new Vector3(30, 0, 20), new Vector3(follow.position.x, 0, follow.position.z));
		Assert.InRange(follow.position.y, 4.9f, 5f);
		Assert.True(Vector3.Angle(follow.forward, new Vector3(30, 1, 30) - follow.position) < 0.1f);
		Assert.Equal(new Vector3(30, 50, 30), At("MiniMapCamera").position);
	}

	[Fact]
	public void TheArrowShowsTheIconOfTheMissionAndPointsTowardItsTarget()
	{
		var gm = Started();
		var arrow = Program.Find("GameCamera/Indicator");
		var sprite = arrow.GetComponent<UISprite>();
		// The arrow is GameCamera's child Indicator and stays hidden while no mission is taken.
		Assert.False(arrow.activeSelf);
		var package = AcceptPackageMission(gm);
		Assert.True(arrow.activeSelf);
		Assert.Equal("PackageIcon", sprite.spriteName);

		// Seen from behind the player looking north, the arrow moves to the package's side of the screen.
		Game.Do("set ThirdPersonController Transform.position 60,0,-70", "set GameCamera Transform.position 60,1,-75", "wait 0.1");
		Assert.Equal(Math.Sign(package.transform.position.x - 60), Math.Sign(arrow.transform.localPosition.x));
		// Far to the right it stops 50 inside the screen's edge and keeps its height on the screen.
		Game.Do("set ThirdPersonController Transform.position " + (package.transform.position.x - 30) + ",0,-44", "wait 2");
		var onScreen = Program.Find("GameCamera").GetComponent<Camera>().WorldToScreenPoint(package.transform.position + Vector3.up * 1.5f);
		// With the 1280-wide screen the clamp is 640 - 50 = 590; y follows the package's point 1.5
		// above it, measured from the screen centre (720 / 2 = 360).
		Assert.Equal(Screen.width / 2 - 50, arrow.transform.localPosition.x);
		Assert.Equal(onScreen.y - Screen.height / 2, arrow.transform.localPosition.y, 1);
		Assert.Equal(0, arrow.transform.localPosition.z);

		// Once the package is picked up the arrow shows the dollar icon for the delivery spot;
		// delivering hides it.
		Game.Do("trigger ThirdPersonController " + package.name, "click PopMenu CloseMenu");
		Assert.Equal("DollarIcon", sprite.spriteName);
		Game.Do("trigger ThirdPersonController " + gm.PackageDeliverySpot.name);
		Assert.False(arrow.activeSelf);

		// The other mission types: a car robbery shows its icon, a shootout keeps the last one.
		gm.HasMission = true;
		gm.CurrentMissionType = 1;
		Game.Do("click GameCamera CheckMission");
		Assert.True(arrow.activeSelf);
		Assert.Equal("CarDeliveryIcon", sprite.spriteName);
		gm.CurrentMissionType = 3;
		Game.Do("click GameCamera CheckMission");
		Assert.Equal("CarDeliveryIcon", sprite.spriteName);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void TheDeliverySpotPulsesBetweenItsFadeBounds()
	{
		var gm = Started();
		Game.Do("trigger ThirdPersonController " + AcceptPackageMission(gm).name, "click PopMenu CloseMenu");
		var material = gm.PackageDeliverySpot.GetComponent<Renderer>().material;
		float min = 1, max = 0;
		// The same material is sampled over 120 frames; the ranges allow up to 0.003 past each
		// fade bound of 0.1 and 0.2.
		for (int i = 0; i < 120; i++)
		{
			Engine.Frame();
			min = Math.Min(min, material.color.a);
			max = Math.Max(max, material.color.a);
		}
		Assert.InRange(min, 0.097f, 0.1f);
		Assert.InRange(max, 0.2f, 0.203f);
	}

	[Fact]
	public void PropsTurnAndShowAtRandomAndTheBladesTurnOnlyAfterTheirSkip()
	{
		Game.New(2);
		// Game.New ran one frame: the blades turn one degree on their (FramesPerStep + 1)th update.
		var blades = Game.Get<RotationArroundZ>("WindTurbine/Blades");
		// FramesPerStep is private and read by reflection; with it at 60, New's frame plus 59 more
		// leave the blades at 0, and the 61st frame turns them 1 degree.
		int framesPerStep = (int)typeof(RotationArroundZ).GetField("FramesPerStep", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(blades);
		Assert.InRange(framesPerStep, 50, 99);
		for (int i = 1; i < framesPerStep; i++) Engine.Frame();
		Assert.Equal(0, blades.transform.eulerAngles.z, 2);
		Engine.Frame();
		Assert.Equal(1, blades.transform.eulerAngles.z, 2);

		// The suitcase turns a degree a frame.
		float y = At("Suitcase").eulerAngles.y;
		Game.Do("wait 0.5");
		// 0.5 seconds at the 1/60 time step is 30 frames, so 30 degrees, wrapped at 360.
		Assert.Equal((y + 30) % 360, At("Suitcase").eulerAngles.y, 2);

		var headings = new[] { "StreetProp_1", "StreetProp_2" }.Select(p => At(p).eulerAngles.y).ToArray();
		// Random headings are whole degrees in [0, 360) and differ between the two props.
		Assert.All(headings, y => Assert.True(y >= 0 && y < 360 && Math.Abs(y - Math.Round(y)) < 0.01));
		Assert.NotEqual(headings[0], headings[1]);
		var shown = Enumerable.Range(1, 3).Select(i => Program.Find("RandomProp_" + i).activeSelf).ToArray();
		Assert.Contains(true, shown);
		Assert.Contains(false, shown);
	}

	[Fact]
	public void TheAmbienceStopsItsComponentsAndParticlesInsideABuildingAndRestartsThemOutside()
	{
		Started();
		var blades = Game.Get<RotationArroundZ>("WindTurbine/Blades");
		var smoke = Game.Get<ParticleSystem>("CityAmbience/Smoke");
		Assert.True(smoke.isPlaying);
		// Accepting the restaurant shootout takes the player indoors: the blades are disabled and
		// the smoke stops, and quitting the mission restores both.
		Game.Do("wait 1.2", "trigger ThirdPersonController StartMission_ShootoutRestaurant", "click PopMenu Click_Accept", "wait 0.1");
		Assert.False(blades.enabled);
		Assert.False(smoke.isPlaying);
		Game.Do("click GameManager QuitMission", "wait 0.1");
		Assert.True(blades.enabled);
		Assert.True(smoke.isPlaying);
	}

	[Fact]
	public void MoreGamesAndFacebookOpenTheirPagesAndFacebookPaysOnce()
	{
		var gm = Game.New();
		Game.Do("wait 1.2");
		Assert.Contains("OpenURL: market://search?q=pub:", Game.Do("click GameManager MoreGames"));
		Assert.Contains("OpenURL: https://www.facebook.com/", Game.Do("click GameManager OpenFacebook"));
		Assert.Equal(50, gm.Money);
		// Facebook pays 50 once, yet the money label still shows 0; the amount also survives a
		// quit and restart.
		Assert.Equal("0", gm.MoneyLabel.text);
		Assert.Contains("OpenURL: https://www.facebook.com/", Game.Do("click GameManager OpenFacebook"));
		Assert.Equal(50, gm.Money);
		Game.Quit();
		Assert.Equal(50, Game.Restart().Money);
	}

	[Fact]
	public void TheSeventhFinishedMissionAsksForARatingThatTheRewardPopupCovers()
	{
		var gm = Started();
		// A counter of 6 makes this the seventh finished mission: it resets to 0 and fills the
		// rating layout, while the reward layout stays shown over it.
		PlayerPrefs.SetInt("AskForRating", 6);
		Game.Do("trigger ThirdPersonController " + AcceptPackageMission(gm).name, "click PopMenu CloseMenu");
		var finished = Game.Do("trigger ThirdPersonController " + gm.PackageDeliverySpot.name);
		Assert.Contains("Ads: an ad was asked for.", finished);
		Assert.Equal(0, PlayerPrefs.GetInt("AskForRating"));
		Assert.StartsWith("Hello,\nAre you enjoying the game?", Game.Get<UILabel>("Layout_3_txt").text);
		Assert.False(Program.Find("Layout_3").activeSelf);
		Assert.True(Program.Find("Layout_2").activeSelf);

		// The reward pop-up's "Watch video" choice.
		Game.Do("click PopMenu Click_Accept");
		Assert.Equal(2, PlayerPrefs.GetInt("SupersonicReward"));

		// Asked directly, the rating pop-up's accept opens the store page.
		PlayerPrefs.SetInt("AskForRating", 7);
		Game.Do("click GameManager AskForRating");
		Assert.True(Program.Find("Layout_3").activeSelf);
		Assert.Contains("OpenURL: market://details?id=com.example.citygame", Game.Do("click PopMenu Click_Accept"));
		Assert.False(Program.Find("PopMenu").activeSelf);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void AdsAreSkippedWithDisableAdsAndTheReviveChoiceSetsTheReward()
	{
		var gm = Game.New();
		Assert.Contains("Ads: an ad was asked for.", Game.Do("click GameManager ShowAdvertisement"));
		PlayerPrefs.SetInt("DisableAds", 1);
		// With DisableAds at 1 no ad request is printed.
		Assert.DoesNotContain("Ads:", Game.Do("click GameManager ShowAdvertisement"));

		gm.POPM.NewPopMenu(2, true, 8, "Mission failed!\nYou have been hit too many times.");
		// The first accept turns this pop-up into the revive offer; the second sets
		// SupersonicReward to 1.
		Game.Do("click PopMenu Click_Accept");
		Assert.StartsWith("You can revive", Game.Get<UILabel>("Layout_2_txt").text);
		Game.Do("click PopMenu Click_Accept");
		Assert.Equal(1, PlayerPrefs.GetInt("SupersonicReward"));
	}

	[Fact]
	public void QuitGameAsksAndItsAcceptEndsTheHost()
	{
		Game.New();
		Game.Do("click GameManager QuitGame");
		Assert.Equal("Do you want to quit the game?", Game.Get<UILabel>("Layout_2_txt").text);
		Game.Do("click PopMenu Click_Decline");
		Assert.False(Application.isQuitting);
		Game.Do("click GameManager QuitGame");
		// Program.Command returns false for this accept, the one that sets Application.isQuitting.
		Assert.False(Program.Command("click PopMenu Click_Accept"));
		Assert.True(Application.isQuitting);
	}

	[Fact]
	public void NotificationsOpenTheStorePageOrTheAddressUnlessTheListenerIsDisabled()
	{
		Game.New();
		Assert.Contains("OpenURL: market://details?id=com.x.y", Game.Do("notify opengame com.x.y"));
		// An openurl notification prints exactly one OpenURL line; an unknown action prints none,
		// and none while the listener object is inactive.
		Assert.Equal(new[] { "OpenURL: https://example.com/news" }, Game.Do("notify openurl https://example.com/news").Split('\n').Where(l => l.StartsWith("OpenURL")));
		Assert.DoesNotContain("OpenURL", Game.Do("notify other x"));
		Assert.DoesNotContain("OpenURL", Game.Do("active NativeNotificationListener false", "notify openurl https://example.com/news"));
		Assert.Contains("OpenURL: https://example.com/news", Game.Do("active NativeNotificationListener true", "notify openurl https://example.com/news"));
	}

	[Fact]
	public void TheCarButtonsSteerAndDriveRightOverLeftAndBrakeOverGas()
	{
		Game.New();
		var car = Game.Get<TestCarScript>("TestCar");
		car.GasPressed();
		car.GoLeftPressed();
		// The presses only take effect on the next frame, so v is still 0 before Engine.Frame.
		Assert.Equal(0, car.v);
		Engine.Frame();
		Assert.Equal((1f, -1f, 1f, -1f), (car.CarThrottle, car.Steering, car.v, car.h));
		Game.Do("click TestCar BrakePressed", "click TestCar GoRightPressed");
		Assert.Equal((-1f, 1f), (car.v, car.h));
		Game.Do("click TestCar GasReleased", "click TestCar GoLeftReleased");
		// Releasing gas and left while brake and right are held changes nothing; releasing all
		// four zeroes every value.
		Assert.Equal((-1f, 1f), (car.v, car.h));
		Game.Do("click TestCar BrakeReleased", "click TestCar GoRightReleased");
		Assert.Equal((0f, 0f, 0f, 0f), (car.CarThrottle, car.Steering, car.v, car.h));
	}

	[Fact]
	public void BuildingManagerListsTheBuildingsOwnedBeforeTheStart()
	{
		Game.New();
		// Both keys are saved before the quit, so the restarted BuildingManager lists only
		// Building_2 as owned.
		PlayerPrefs.SetInt("Building_2_OwnedBy", 1);
		PlayerPrefs.SetInt("Building_2_BuildingArea", 1);
		Game.Quit();
		Game.Restart();
		Assert.Equal(new[] { "Building_2" }, Game.Get<BuildingManager>("BuildingManager").PlayerOwnedBuildings.Select(b => b.name));
	}
}
