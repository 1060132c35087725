/*
 * Drives the game's menus through the host's typed commands, each test on a save of its own: a
 * mission serie from its choice to its reward, the pause menu, the menu holders and keys, the
 * pop-up's offer layouts, and the rating and idle reminder pop-ups. Every test starts from
 * Game.SecondStart with seed 2, so there is no tutorial and the loading screen is already gone. It
 * then clicks and triggers objects by name and checks active objects, GameManager fields and
 * PlayerPrefs. Deliver and PlaySerieOne chain the clicks of one mission and of a whole serie.
 * Every test ends by asserting that the engine logged no errors.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Reads the object's own active flag (activeSelf), so an object under a hidden parent still
	/// counts as active.
	/// </summary>
	static bool Active(string name) { return Program.Find(name).activeSelf; }

	/// <summary>Closes the mission's pop-up, picks up the package and brings it to the lit spot.</summary>
	static void Deliver(GameManager gm)
	{
		// Both object names are read from gm when the argument strings are built, before any
		// command runs, so TargetPackage and PackageDeliverySpot must already be set for the
		// current mission. A CloseMenu comes before each trigger and clears the pop-up left by the
		// step before it.
		Game.Do("click PopMenu CloseMenu", "trigger ThirdPersonController " + gm.TargetPackage.name,
			"click PopMenu CloseMenu", "trigger ThirdPersonController " + gm.PackageDeliverySpot.name);
	}

	/// <summary>Serie 1 (two deliveries) from the missions menu up to the serie complete menu.</summary>
	static void PlaySerieOne(GameManager gm)
	{
		// Click_Accept takes the serie's first mission from its pop-up; type 2 is the package
		// mission that Deliver plays.
		Game.Do("click GameManager ShowMissionsMenu", "click GameManager ShowMissionSerie Mission_1", "click GameManager StartMissionSerie",
			"click PopMenu Click_Accept");
		Assert.Equal(2, gm.CurrentMissionType);
		// The first mission's pop-up keeps the game paused until it is closed.
		Assert.True(gm.POPM.PopOpen && gm.Paused);
		Deliver(gm);
		// Closing the pop-up the first delivery leaves moves the serie on, so CurrentSerieLevel
		// reads 1 and a second mission is already set. PlaySerieOne returns with the second
		// delivery's pop-up still open, and closing it is what brings up the serie complete menu.
		Game.Do("click PopMenu CloseMenu");
		Assert.Equal(1, gm.CurrentSerieLevel);
		Assert.True(gm.HasMission);
		Deliver(gm);
	}

	[Fact]
	public void FinishingTheUnlockedSeriePaysItsRewardAndASkillPointAndUnlocksTheNext()
	{
		var gm = Game.SecondStart(2);
		Game.Do("click GameManager ShowMissionsMenu", "click GameManager ShowMissionSerie Mission_1");
		// Opening a serie presses its button, and serie 2 stays disabled while only serie 1 is
		// unlocked.
		Assert.Equal(UIButtonColor.State.Pressed, Game.Get<UIButton>("Mission_1").state);
		Assert.Equal(UIButtonColor.State.Disabled, Game.Get<UIButton>("Mission_2").state);
		// The info text has one "Delivery." line for each of the serie's two missions and then an
		// empty line; 100 is the serie's money reward.
		Assert.Equal("Delivery.\nDelivery.\n\n", gm.TempSerieInfo.text);
		Assert.Equal("100", gm.TempSerieReward.text);
		Assert.True(Active("PlaySeriesButton"));
		Game.Do("click GameManager ShowMissionsMenu");

		PlaySerieOne(gm);
		// Money and skill points are read after both deliveries but before the last pop-up closes,
		// so the asserts below isolate what closing it pays: 100 money and one skill point.
		int money = gm.Money, points = Game.PM.Player_SkillPoints;
		Game.Do("click PopMenu CloseMenu");
		Assert.True(Active("SerieCompleteMenu"));
		Assert.Equal("100", gm.SerieCompleteMoneyRewardLabel.text);
		Assert.Equal(money + 100, gm.Money);
		Assert.Equal(points + 1, Game.PM.Player_SkillPoints);
		// UnlockedSeries is already 2 in PlayerPrefs without a Quit, and the current serie list is
		// emptied.
		Assert.Equal(2, PlayerPrefs.GetInt("UnlockedSeries"));
		Assert.Empty(gm.CurrentMissionSerie);

		// Closing the menu pays nothing more; the second serie is now the pressed one.
		Game.Do("click GameManager ShowSerieCompleteMenu", "click GameManager ShowMissionsMenu");
		// The same before-value is compared again, so a second payment on closing the menu would
		// show up here.
		Assert.Equal(money + 100, gm.Money);
		Assert.Equal(UIButtonColor.State.Normal, Game.Get<UIButton>("Mission_1").state);
		Assert.Equal(UIButtonColor.State.Pressed, Game.Get<UIButton>("Mission_2").state);
		Assert.Equal(UIButtonColor.State.Disabled, Game.Get<UIButton>("Mission_3").state);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void OnlyTheUnlockedSerieUnlocksALockedOneDoesNotStartAndQuitEndsASerie()
	{
		var gm = Game.SecondStart(2);
		// The set command puts UnlockedSeries straight at 2, so serie 3 is the locked one selected
		// here.
		Game.Do("set GameManager GameManager.UnlockedSeries 2", "click GameManager ShowMissionsMenu", "click GameManager ShowMissionSerie Mission_3");
		// Serie 3 lies beyond UnlockedSeries, so its play button stays hidden and
		// StartMissionSerie opens no pop-up.
		Assert.False(Active("PlaySeriesButton"));
		Game.Do("click GameManager StartMissionSerie");
		Assert.False(gm.POPM.PopOpen);

		PlaySerieOne(gm);
		Game.Do("click PopMenu CloseMenu");
		Assert.True(Active("SerieCompleteMenu"));
		// Finishing serie 1 while serie 2 was already unlocked leaves the count at 2 rather than
		// 3.
		Assert.Equal(2, gm.UnlockedSeries);

		// Serie 2 starts with a car robbery; quitting it from the missions menu ends the serie.
		Game.Do("click GameManager ShowMissionsMenu", "click GameManager ShowMissionSerie Mission_2", "click GameManager StartMissionSerie",
			"click PopMenu Click_Accept", "click PopMenu CloseMenu", "click GameManager ShowMissionsMenu");
		// Type 1 is the car robbery that serie 2 starts with, and the missions menu opened during
		// a mission shows QuitMissionButton.
		Assert.Equal(1, gm.CurrentMissionType);
		Assert.True(Active("QuitMissionButton"));
		// Quitting clears both the mission and the whole serie, and the missions menu shows the
		// serie slider again.
		Game.Do("click GameManager QuitMission");
		Assert.False(gm.HasMission);
		Assert.Empty(gm.CurrentMissionSerie);
		Assert.True(Active("MissionSliderHolder"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void PauseMenuOffersTheMissionsOrDuringAMissionItsInfo()
	{
		var gm = Game.SecondStart(2);
		// PauseGame toggles, so the second click on the next command line unpauses before
		// ShowMissionInfo runs.
		Game.Do("click GameManager PauseGame");
		Assert.True(gm.Paused);
		Assert.True(Active("PauseMenuButton_Missions"));
		Assert.False(Active("PauseMenuButton_MissionInfo"));
		// With no mission running, ShowMissionInfo leaves the game unpaused, the pause menu closed
		// and no pop-up open.
		Game.Do("click GameManager PauseGame", "click GameManager ShowMissionInfo");
		Assert.False(gm.Paused);
		Assert.False(Active("PauseMenu"));
		Assert.False(gm.POPM.PopOpen);

		// The street trigger offers a package mission; once it is accepted, the pause menu swaps
		// the missions button for the mission info button.
		Game.Do("trigger ThirdPersonController StartMission_Package", "click PopMenu Click_Accept", "click GameManager PauseGame");
		Assert.True(Active("PauseMenuButton_MissionInfo"));
		Assert.False(Active("PauseMenuButton_Missions"));
		Game.Do("click GameManager ShowMissionInfo");
		// Mission info shows the mission's text again in layout 2, with only a continue button and
		// no accept button.
		Assert.StartsWith("Hello", Game.Get<UILabel>("Layout_2_txt").text);
		Assert.True(Active("Layout_2_ContinueButton"));
		Assert.False(Active("Layout_2_AcceptButton"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void MenuHolderHintShowsThreeTimesAndMenusCloseTogetherOrByKeys()
	{
		var gm = Game.SecondStart(2);
		// Four rounds of opening and closing: the MenuHolderInfo hint shows on the first three
		// openings and not on the fourth, and each second click closes the holder.
		for (int i = 1; i <= 4; i++)
		{
			Game.Do("click GameManager ShowMenuHolder");
			Assert.Equal(i <= 3, Active("MenuHolderInfo"));
			Game.Do("click GameManager ShowMenuHolder");
			Assert.False(Active("MenuHolder"));
		}
		// The money and gold bar holders stay open side by side, and each one closes on its own
		// second click.
		Game.Do("click GameManager ShowMoneyHolder", "click GameManager ShowGoldbarHolder");
		Assert.True(Active("MoneyHolder") && Active("GoldbarHolder"));
		Game.Do("click GameManager ShowMoneyHolder", "click GameManager ShowGoldbarHolder");
		Assert.False(Active("MoneyHolder") || Active("GoldbarHolder"));

		// Opening a menu closes the others; CloseAllMenus closes them all.
		Game.Do("click GameManager ShowMenuHolder", "click GameManager ShowSkillsMenu");
		// Opening the skills menu closed the holder; the car shop then closes the skills menu in
		// the same way.
		Assert.False(Active("MenuHolder"));
		Game.Do("click GameManager ShowCarShop");
		Assert.False(Active("SkillsMenu"));
		// After CloseAllMenus the car shop is closed and the game is not paused.
		Game.Do("click GameManager CloseAllMenus 0");
		Assert.False(Active("CarShopMenu"));
		Assert.False(gm.Paused);

		// X opens the weapons menu and pauses the game; a second X closes it, and Escape closes
		// the real estate menu and unpauses.
		Game.Do("key X");
		Assert.True(Active("WeaponsMenu") && gm.Paused);
		Game.Do("key X", "click GameManager ShowRealEstateMenu", "key Escape");
		Assert.False(Active("WeaponsMenu") || Active("RealEstateMenu") || gm.Paused);
		// Escape on an offer pop-up closes it without starting the mission and without leaving the
		// game paused.
		Game.Do("trigger ThirdPersonController StartMission_Package", "key Escape");
		Assert.False(gm.POPM.PopOpen || gm.HasMission || gm.Paused);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void OffersAreAcceptedOrDeclinedInTheirLayouts()
	{
		var gm = Game.SecondStart(2);
		// The car theft offer uses layout 1, with accept and decline buttons and an image, and it
		// pauses the game.
		Game.Do("trigger ThirdPersonController StartMission_StealCar");
		Assert.True(Active("Layout_1") && Active("Layout_1_AcceptButton") && Active("Layout_1_DeclineButton") && gm.Paused);
		Assert.False(Active("Layout_1_ContinueButton"));
		Assert.NotNull(Game.Get<UITexture>("Layout_1_Image").mainTexture);
		Game.Do("click PopMenu Click_Decline");
		Assert.False(gm.POPM.PopOpen || gm.HasMission || gm.Paused);

		// A building guarded by enemies: declining the take-over clears it.
		Game.Do("trigger ThirdPersonController Building_1");
		// Building_1 opens a take-over offer in layout 2, whose accept button reads Yes.
		Assert.True(gm.BuildingTakeOver);
		Assert.Equal("Yes", Game.Get<UILabel>("Layout_2_AcceptText").text);
		Game.Do("click PopMenu Click_Decline");
		Assert.False(gm.BuildingTakeOver || gm.IsInsideBuilding || gm.Paused);

		// After a 2.1 s wait the package offer shows in layout 2 with layout 1 hidden, and its
		// accept button reads Accept again.
		Game.Do("wait 2.1", "trigger ThirdPersonController StartMission_Package");
		Assert.True(Active("Layout_2"));
		Assert.False(Active("Layout_1"));
		Assert.Equal("Accept", Game.Get<UILabel>("Layout_2_AcceptText").text);
		Game.Do("click PopMenu Click_Accept");
		Assert.False(gm.POPM.PopOpen || gm.Paused);
		Assert.Equal(2, gm.CurrentMissionType);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void RatingAsksInLayoutThreeAndTheIdleReminderClosesItselfAfterFourSeconds()
	{
		var gm = Game.SecondStart(2);
		// AskForRating is set in PlayerPrefs before the click; accepting resets it to 0.
		PlayerPrefs.SetInt("AskForRating", 7);
		Game.Do("click GameManager AskForRating");
		Assert.True(Active("Layout_3") && Active("Layout_3_AcceptButton"));
		Assert.StartsWith("Hello,", Game.Get<UILabel>("Layout_3_txt").text);
		// The accept prints a store address to the console, which Do captures and returns; the
		// pop-up then closes.
		Assert.Contains("market://details?id=", Game.Do("click PopMenu Click_Accept"));
		Assert.False(gm.POPM.PopOpen);
		Assert.Equal(0, PlayerPrefs.GetInt("AskForRating"));

		// There is still no pop-up after 298 s of waiting; one more second brings the idle
		// reminder in layout 4 without pausing the game.
		Game.Do("wait 298");
		Assert.False(gm.POPM.PopOpen);
		Game.Do("wait 1");
		Assert.True(gm.POPM.PopOpen && Active("Layout_4"));
		Assert.False(Active("Layout_3") || gm.Paused);
		Assert.Equal("Try doing missions.\nYou will make good money!", Game.Get<UILabel>("Layout_4_txt").text);
		// The reminder is still up after 3.5 s and gone, with PopMenu itself hidden, after 4.5 s,
		// so it closes somewhere between the two.
		Game.Do("wait 3.5");
		Assert.True(gm.POPM.PopOpen);
		Game.Do("wait 1");
		Assert.False(gm.POPM.PopOpen || Active("PopMenu"));
		// The next pop-up, in another layout, hides the reminder's.
		Game.Do("trigger ThirdPersonController StartMission_Package");
		Assert.True(Active("Layout_2") && !Active("Layout_4"));
		Assert.Empty(Engine.errors);
	}
}
