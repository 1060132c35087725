/*
 * Plays the tutorial through Game.Do and checks its step counter after each click or timer.
 * ToStepFive is the shared setup: a new game, clicks on steps 1, 3 and 4, step 2 left to its 8 s
 * timer, and the player placed at the car's door. The first test goes on through the car chase,
 * the building shootout and the closing window; the second checks that a click on step 2 does not
 * advance it and that the car cannot be entered at step 5.
 */
using UnityEngine;
using Xunit;

public class TutorialTests
{
	/// <summary>Steps 1 to 5: a click on 1, the 8 s timer on 2, clicks on 3 and 4; the player stands at the car's door.</summary>
	static GameManager ToStepFive()
	{
		var gm = Game.New(3);
		// The 8.1 s wait outlasts step 2's 8 s timer by 0.1 s, and 2.6,0,0.4 is within reach of
		// the owned car.
		Game.Do("wait 1.1", "click Tutorial ClickWindow", "wait 8.1", "click Tutorial ClickWindow", "click Tutorial ClickWindow",
			"set ThirdPersonController Transform.position 2.6,0,0.4");
		Assert.Equal(5, gm.TUT.AtTutorialStep);
		return gm;
	}

	[Fact]
	public void TutorialLeadsThroughTheCarAndAShootoutWithoutLossToTheEnd()
	{
		var gm = ToStepFive();
		// Steps 5 and 6 are clicked first, so the car is entered at step 6 where it is allowed;
		// 5.5 s covers the enter animation.
		Game.Do("click Tutorial ClickWindow", "click Tutorial ClickWindow", "click GameManager EnterExitVehicle", "wait 5.5");
		Assert.Equal(gm.PlayerCar, gm.PlayerGameObject);
		Assert.Equal("Keep on driving until we loose them!", Game.Get<UILabel>("SmallTextLabel").text);

		// Another 8 s timer moves step 6 on to 7.
		Game.Do("wait 8.1");
		Assert.Equal(7, gm.TUT.AtTutorialStep);
		Game.Do("click Tutorial ClickWindow");
		Assert.Equal(8, gm.TUT.AtTutorialStep);
		Assert.True(gm.IsInsideBuilding);
		// At step 8 the player is inside the building and on foot (movement mode 1).
		Assert.Equal(1, Game.PM.PlayerMovementMode);

		// The step 8 window closes, the tommy gun is handed over and the gangsters shoot at the player.
		Game.Do("click Tutorial ClickWindow", "wait 5");
		Assert.Equal(7, Game.PM.EquippedWeapon);
		Assert.Contains(Game.PM.CurrentBuilding.EnemyGangsters, g => g.GetComponent<EnemyGangster>().CanSeePlayer);
		// Up to 10 shots, one second apart, stopping once no gangsters remain.
		for (int i = 0; i < 10 && gm.GangstersToKill > 0; i++) Game.Do("click ThirdPersonController FireWeaponButton", "wait 1");
		Game.Do("wait 2.5");
		// The player ends at full health 100 even though the gangsters could see him.
		Assert.Equal(100, Game.PM.PlayerHealth);
		Assert.True(gm.TUT.GangstersKilled);
		Assert.StartsWith("Well done!", Game.Get<UILabel>("Layout_2_txt").text);

		Game.Do("click PopMenu CloseMenu");
		Assert.Equal(9, gm.TUT.AtTutorialStep);
		Assert.Contains("Tutorial Over!", Game.Do("click Tutorial ClickWindow"));
		Assert.False(gm.Tutorial);
		Assert.False(Program.Find("Tutorial").activeSelf);
		// Finishing the tutorial takes the weapon back from 7 to 1.
		Assert.Equal(1, Game.PM.EquippedWeapon);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void StepsKeepTheirOrderAndNoVehicleIsEnteredBeforeStepSix()
	{
		var gm = Game.New();
		// A click on step 2 only closes the window; the timer moves on.
		Game.Do("wait 1.1", "click Tutorial ClickWindow", "click Tutorial ClickWindow");
		Assert.Equal(2, gm.TUT.AtTutorialStep);
		Assert.False(gm.TUT.BigWindow.activeSelf);
		Game.Do("wait 8.1");
		Assert.Equal(3, gm.TUT.AtTutorialStep);

		gm = ToStepFive();
		// At step 5 the press is refused: 6 s later the step is unchanged and the player is still
		// on foot.
		Game.Do("click GameManager EnterExitVehicle", "wait 6");
		Assert.Equal(5, gm.TUT.AtTutorialStep);
		Assert.Equal(1, Game.PM.PlayerMovementMode);
		Assert.Equal(Game.PM.gameObject, gm.PlayerGameObject);
		Assert.Empty(Engine.errors);
	}
}
