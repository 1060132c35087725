/*
 * Drives a restarted game through Game.Do text commands (click, set, trigger-free clicks, wait,
 * show) and checks combat: entering combat mode reloads, shots pay for kills and raise the wanted
 * stars, officers shoot back and leave, each weapon keeps its own ammo, and a bust costs money.
 * Most tests end by checking that Engine.errors stayed empty.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CombatTests
{
	/// <summary>
	/// Reads the last one-shot clip of the AudioSource on SoundManager, so its name tells which
	/// weapon sound played last.
	/// </summary>
	static AudioClip LastShot() { return Program.Find("SoundManager").GetComponent<AudioSource>().lastOneShot; }

	static bool Playing(string name) { return Game.Get<ParticleSystem>(name).isPlaying; }

	[Fact]
	public void CombatModeReloadsThePistolAndShotsHitAPedestrianAndTheCar()
	{
		var gm = Game.SecondStart();
		// The 1.1 seconds of waiting come before the checks, so entering combat mode and its
		// reload have finished when they run.
		Game.Do("click GameManager EnterExitCombatMode", "wait 1.1");
		Assert.True(Game.PM.CombatMode);
		Assert.True(Program.Find("Pistol1").activeSelf);
		// The pistol starts with 30 rounds: the reload moves 6 into the clip and leaves 24 in the
		// inventory.
		Assert.Equal("6", Game.PM.AmmoInClipLabel.text);
		Assert.Equal("24", Game.PM.AmmoInInventoryLabel.text);

		// Two pistol shots kill the pedestrian ahead: $1 each, a police officer comes.
		var shown = Game.Do("click ThirdPersonController FireWeaponButton", "wait 0.5", "click ThirdPersonController FireWeaponButton", "wait 0.3", "show");
		Assert.Equal("PistolSound", LastShot().name);
		Assert.Equal(2, gm.Money);
		Assert.Contains("PooledLabel_2: $1", shown);
		Assert.True(Playing("Impact_4_1") && Playing("Impact_4_2"));
		Assert.True(Game.Get<AiManager>("AiPedestrian_1").CrashedOrStopped);
		Assert.Equal(1, gm.CopsSpawned);
		Assert.True(gm.WantedLevel_1.activeSelf);
		Assert.NotNull(Program.Find("Police_1(Clone)"));

		// Turned to the owned car at the right: a metal impact on its side.
		Game.Do("set ThirdPersonController Transform.eulerAngles 0,90,0", "click ThirdPersonController FireWeaponButton", "wait 0.1");
		Assert.True(Playing("Impact_6_1"));
		Assert.Equal(3f, Program.Find("Impact_6_1").transform.position.x, 2);
		// And in front of the parked AI car: it takes the damage.
		Game.Do("wait 0.3", "set ThirdPersonController Transform.eulerAngles 0,0,0", "set ThirdPersonController Transform.position -12,0,6", "click ThirdPersonController FireWeaponButton", "wait 0.2");
		Assert.True(Playing("Impact_6_2"));
		Assert.Equal(1, Game.Get<AiManager>("AiCar_Parked").HealthOrVehicleArmor);

		Game.Do("click GameManager EnterExitCombatMode");
		Assert.False(Game.PM.CombatMode);
		Assert.False(Program.Find("Pistol1").activeSelf);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void AWeaponEquippedInTheShopIsSwitchedToWithItsOwnSoundAndCombatNeedsTheFeet()
	{
		var gm = Game.SecondStart();
		// Enough money for the rifle bought through the weapons menu below; the price itself is
		// not checked here.
		gm.Money = 200;
		Game.Do("click GameManager EnterExitCombatMode", "wait 1.1", "click GameManager ShowWeaponMenu", "click WeaponsMenu SelectTab_2",
			"click WeaponsMenu SelectWeapon_1", "click WeaponsMenu BuyEquipWeapon", "click GameManager ShowWeaponMenu");
		Assert.Equal(5, Game.PM.EquippedWeapon);
		Assert.True(Program.Find("Rifle1").activeSelf);
		Assert.False(Program.Find("Pistol1").activeSelf);
		Game.Do("wait 1.1", "click ThirdPersonController FireWeaponButton", "wait 0.1");
		Assert.Equal("M1CarbineSound", LastShot().name);
		Assert.Equal(14, Game.PM.CurrentClipSize);
		// Back to the pistol: each clip's rounds went back to their own ammo (pistol 24 + 6, rifle 20 - 15 + 14).
		Game.Do("click GameManager ShowWeaponMenu", "click WeaponsMenu SelectTab_1", "click WeaponsMenu SelectWeapon_1",
			"click WeaponsMenu BuyEquipWeapon", "click GameManager ShowWeaponMenu");
		Assert.Equal((30, 19), (Game.PM.PistolAmmo, Game.PM.RifleAmmo));

		// Out of combat and driving (movement mode 2), combat mode cannot be entered.
		Game.Do("click GameManager EnterExitCombatMode", "set ThirdPersonController PlayerManager.PlayerMovementMode 2", "click GameManager EnterExitCombatMode");
		Assert.False(Game.PM.CombatMode);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void TheReloadTakesWhatTheInventoryHasAndAnEmptyGunAsksToBuyAmmo()
	{
		var gm = Game.SecondStart();
		// With only 2 pistol rounds, the reload puts both into the clip and leaves 0, and no
		// pop-up shows until the clip is empty.
		Game.Do("set ThirdPersonController PlayerManager.PistolAmmo 2", "click GameManager EnterExitCombatMode", "wait 1.1");
		Assert.Equal(2, Game.PM.CurrentClipSize);
		Assert.Equal(0, Game.PM.PistolAmmo);
		Assert.False(gm.POPM.PopOpen);

		// Two shots empty the 2-round clip; the second one brings the out-of-ammo pop-up, which
		// pauses the game.
		var shown = Game.Do("click ThirdPersonController FireWeaponButton", "wait 0.3", "click ThirdPersonController FireWeaponButton", "wait 0.3", "show");
		Assert.Contains("You ran out of ammo!", shown);
		Assert.True(gm.Paused);
		// Accepting that pop-up opens the weapons menu to buy ammo.
		Game.Do("click PopMenu Click_Accept");
		Assert.True(gm.WeaponsMenu.activeSelf);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void AnOfficerShootsThePlayerIsKilledAndIsGoneBeyondEightyUnits()
	{
		var gm = Game.SecondStart();
		Game.Do("click GameManager EnterExitCombatMode", "wait 1.1", "click ThirdPersonController FireWeaponButton", "wait 0.5", "click ThirdPersonController FireWeaponButton");
		var cop = Game.Get<AiEnemy>("Police_1(Clone)");
		// Polls in 0.02-second steps, up to 600 of them (12 seconds of game time), and stops at
		// the first hit; the bound ends a failing run.
		for (int i = 0; i < 600 && Game.PM.PlayerHealth == 100; i++) Game.Do("wait 0.02");
		Assert.True(cop.CanSeePlayer);
		Assert.True(Game.PM.PlayerHealth < 100);

		var shown = Game.Do("set Police_1(Clone) Transform.position 0,0,4", "click ThirdPersonController FireWeaponButton", "show", "wait 0.5");
		Assert.Matches(@"PooledLabel_\d+: \$5\n", shown);
		Assert.True(cop.Dead);
		// 2 from the pedestrian killed by the first two shots, plus the 5 shown for the officer.
		Assert.Equal(2 + 5, gm.Money);

		// At z -100 the player is beyond eighty units of the officer; after 2.1 seconds its object
		// is gone and the cop count and first star are cleared.
		Game.Do("set ThirdPersonController Transform.position 0,0,-100", "wait 2.1");
		Assert.Null(Program.Find("Police_1(Clone)"));
		Assert.Equal(0, gm.CopsSpawned);
		Assert.False(gm.WantedLevel_1.activeSelf);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void AtMostFiveOfficersComeAndThreeStarsShow()
	{
		var gm = Game.SecondStart();
		// Six calls but a cap of five: the sixth adds no officer, as the count of clones by name
		// below shows.
		for (int i = 0; i < 6; i++) gm.SpawnShootingEnemy();
		Game.Do("wait 0.1");
		Assert.Equal(5, Engine.Objects.Count(g => g.name == "Police_1(Clone)"));
		Assert.Equal(5, gm.CopsSpawned);
		Assert.True(gm.WantedLevel_1.activeSelf && gm.WantedLevel_2.activeSelf && gm.WantedLevel_3.activeSelf);
		// Every officer is placed within 20 units of the origin, near the player.
		Assert.True(Engine.Objects.Where(g => g.name == "Police_1(Clone)").All(g => Vector3.Distance(g.transform.position, Vector3.zero) <= 20));
	}

	[Fact]
	public void ArmorTakesTheHitsFirstAndBustedCostsFiftyDollarsButNotBelowZero()
	{
		var gm = Game.SecondStart(3);
		gm.Money = 20;
		Game.PM.PlayerHealth = 1;
		Game.PM.BodyArmor = 3;
		gm.SpawnShootingEnemy();
		Game.Do("set Police_1(Clone) Transform.position -6,0,0");
		// Waits, up to 1200 steps of 0.02 seconds, for the first hit; armor drops while health
		// stays at 1.
		for (int i = 0; i < 1200 && Game.PM.BodyArmor == 3; i++) Game.Do("wait 0.02");
		Assert.True(Game.PM.BodyArmor < 3);
		Assert.Equal(1, Game.PM.PlayerHealth);

		string shown = "";
		// Keeps the last show output until the bust pop-up opens, to check its text.
		for (int i = 0; i < 1200 && !gm.POPM.PopOpen; i++) shown = Game.Do("wait 0.02", "show");
		Assert.Contains("Busted!", shown);
		// 20 minus the 50-dollar fine would be -30; the money stops at 0.
		Assert.Equal(0, gm.Money);
		Assert.Equal(100, Game.PM.PlayerHealth);
		Assert.Null(Program.Find("Police_1(Clone)"));
		Assert.False(gm.WantedLevel_1.activeSelf);
		Assert.Equal(0, gm.CopsSpawned);

		// After the bust the police come again, one star for one officer.
		Game.Do("click PopMenu CloseMenu", "click GameManager SpawnShootingEnemy");
		Assert.NotNull(Program.Find("Police_1(Clone)"));
		Assert.True(gm.WantedLevel_1.activeSelf);
		Assert.False(gm.WantedLevel_2.activeSelf);
		Assert.Empty(Engine.errors);
	}
}
