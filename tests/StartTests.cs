/*
 * Checks the first start's defaults and the save kept across a quit. A new save starts the
 * tutorial, owns car 10 placed at PlayerCarSpawn, and hides the loading screen after 1.1 s. Money
 * and an unlocked weapon that are saved before quitting come back on restart, without the
 * tutorial. A save tried with no GameManager left leaves PlayerPrefs as they were.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void FirstStartShowsTheTutorialWritesTheDefaultSaveAndHidesTheLoadingScreen()
	{
		var gm = Game.New();
		Assert.True(gm.Tutorial);
		Assert.Equal(1, gm.TUT.AtTutorialStep);
		Assert.Equal(10, PlayerPrefs.GetInt("OwnedCar"));
		Assert.True(Program.Find("LoadingScreen").activeSelf);
		Assert.Equal(Program.Find("PlayerCarSpawn").transform.position, gm.PlayerCar.transform.position);
		Assert.True(gm.PlayerCar.activeSelf);

		var shown = Game.Do("wait 1.1", "show");
		Assert.False(Program.Find("LoadingScreen").activeSelf);
		Assert.False(gm.Paused);
		Assert.True(gm.MiniMap.activeSelf);
		Assert.Contains("MoneyLabel: 0", shown);
		Assert.Contains("Hi, welcome to the city!", shown);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void MoneyAndAnUnlockedWeaponSurviveAQuitAndTheSecondStartHasNoTutorial()
	{
		var gm = Game.New();
		gm.Money = 1234;
		gm.Weapon_3_Unlocked = true;
		gm.SAVE.SaveGame();
		Game.Quit();

		gm = Game.Restart();
		Assert.Equal(1234, gm.Money);
		Assert.True(gm.Weapon_3_Unlocked);
		Assert.False(gm.Tutorial);
		Game.Do("wait 1.1");
		Assert.Equal("1.234", gm.MoneyLabel.text);

		// A save with no GameManager to be found (as after a scene change) is kept as it was.
		var save = gm.SAVE;
		// Unity's Destroy takes effect at the end of the frame, so a frame is run before the save
		// is tried.
		Object.Destroy(gm.gameObject);
		Engine.Frame();
		save.SaveGame(false);
		Assert.Equal(1234, PlayerPrefs.GetInt("Money"));
		Assert.Equal(1, PlayerPrefs.GetInt("Weapon_3_Unlocked"));
	}
}
