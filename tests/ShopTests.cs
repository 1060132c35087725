/*
 * Buys from the car list, the garage stands, the weapon shop and the gold bar shop through typed
 * commands, checking money, gold bars, owned items, where cars are placed and PlayerPrefs. The
 * tests that need money or gold bars set them directly on GameManager before the first click.
 * Refusals are checked through the layout 2 pop-up's text and through values that stay unchanged.
 * The tests then follow the pop-up's accept button to the shop tab it opens.
 */
using UnityEngine;
using Xunit;

/// <summary>The car shop and garage, the weapon shop and the gold bar shop.</summary>
public class ShopTests
{
	/// <summary>
	/// Reads the text label of pop-up layout n, which is found under the name Layout_n_txt.
	/// </summary>
	static string PopText(int layout) { return Game.Get<UILabel>("Layout_" + layout + "_txt").text; }

	[Fact]
	public void ACarBoughtFromTheListStandsFourAheadOfThePlayerAndIsSaved()
	{
		var gm = Game.New();
		gm.Money = 500;
		var player = gm.PlayerCharacter.transform;
		// Car 3 costs 300 of the 500.
		Game.Do("click GameManager ShowCarShop", "click GameManager BuyCarFromList Car_3");

		var car = Program.Find("PlayerCarGO_3");
		Assert.Equal(200, gm.Money);
		// The car bought becomes PlayerCar and is saved as OwnedCar, while the starting car 10 is
		// hidden.
		Assert.Equal(3, PlayerPrefs.GetInt("OwnedCar"));
		Assert.Same(car, gm.PlayerCar);
		Assert.True(car.activeSelf);
		Assert.False(Program.Find("PlayerCarGO_10").activeSelf);
		Assert.False(gm.CarShopMenu.activeSelf);
		// The car stands 4 units along the player's facing and 0.5 up, read from the player's live
		// transform.
		Assert.Equal(player.position + player.forward * 4 + Vector3.up * 0.5f, car.transform.position);
		// The money label reads 200 after a 2.1 s wait.
		Game.Do("wait 2.1");
		Assert.Equal("200", gm.MoneyLabel.text);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void TheGarageSellsACarAtItsStandAndPutsItInFrontOfTheGarage()
	{
		var gm = Game.SecondStart();
		gm.Money = 1000;
		Game.Do("trigger ThirdPersonController GarageEntrance");
		Assert.StartsWith("Do you want to enter the garage?", PopText(2));
		Game.Do("click PopMenu Click_Accept");
		Assert.True(gm.IsInsideBuilding);
		// Entering puts the player at the z position of EnterExit1 inside the garage's building
		// area.
		Assert.Equal(Program.Find("BuildingAreaGarage/EnterExit1").transform.position.z, gm.PlayerCharacter.transform.position.z);

		// The stands answer only 3 s after coming in.
		Game.Do("trigger ThirdPersonController GarageBuyCar_5");
		Assert.False(gm.POPM.PopOpen);
		Game.Do("wait 3.1", "trigger ThirdPersonController GarageBuyCar_5");
		// After 3.1 s the same stand answers and offers car 5 at $500.
		Assert.Equal("Do you want to buy this car?\nIt costs $500", PopText(2));
		Game.Do("click PopMenu Click_Accept");

		var car = Program.Find("PlayerCarGO_5");
		var spot = Program.Find("GarageEntrance/GarageCarSpawn").transform;
		Assert.Equal(500, gm.Money);
		Assert.Equal(5, PlayerPrefs.GetInt("OwnedCar"));
		Assert.True(car.activeSelf);
		// The car appears 1.5 above GarageCarSpawn, turned to 90 degrees on y, which is compared
		// to 3 decimals.
		Assert.Equal(spot.position + Vector3.up * 1.5f, car.transform.position);
		Assert.Equal(90f, car.transform.eulerAngles.y, 3);

		// The stand of the car owned now offers nothing.
		Game.Do("wait 3.1", "trigger ThirdPersonController GarageBuyCar_5");
		Assert.False(gm.POPM.PopOpen);
		// Leaving through ExitBuildingArea puts the player back at the x position of
		// GarageEntrance.
		Game.Do("wait 3.1", "trigger ThirdPersonController BuildingAreaGarage/ExitBuildingArea");
		Assert.False(gm.IsInsideBuilding);
		Assert.Equal(Program.Find("GarageEntrance").transform.position.x, gm.PlayerCharacter.transform.position.x);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void ACarDearerThanTheMoneyIsNotBoughtAndThePopUpLeadsToTheGoldBarShop()
	{
		var gm = Game.New();
		// 1199 is below car 12's price, so the purchase changes nothing and car 10 stays owned and
		// shown.
		gm.Money = 1199;
		Game.Do("click GameManager ShowCarShop", "click GameManager BuyCarFromList Car_12");
		Assert.Equal(1199, gm.Money);
		Assert.Equal(10, PlayerPrefs.GetInt("OwnedCar"));
		Assert.True(Program.Find("PlayerCarGO_10").activeSelf);
		Assert.Equal("You do not have enough money.\nWould you like to go to the shop?", PopText(2));
		// Accepting the money pop-up opens the shop on tab 2, the tab where gold bars buy money.
		Game.Do("click PopMenu Click_Accept");
		Assert.True(gm.ShopMenu.activeSelf);
		Assert.True(Program.Find("ShopMenu/Tab2").activeSelf);
	}

	[Fact]
	public void TheWeaponShopShowsStatsSellsWeaponsForMoneyAndGoldBarsAndSellsAmmoAndArmor()
	{
		var gm = Game.New();
		var shop = Game.Get<WeaponShop>("WeaponsMenu");
		gm.Money = 100;
		gm.GoldBars = 5;
		// A choice touched on the menu just opened by the key holds.
		Game.Do("key X", "click WeaponsMenu SelectWeapon_2", "click WeaponsMenu BuyEquipWeapon");
		// Weapon 2 costs 30 of the 100.
		Assert.Equal((70, 2), (gm.Money, shop.SelectedWeapon));
		// Money goes back to 100, so weapon 3's price of 60 leaves 40.
		gm.Money = 100;
		Game.Do("click WeaponsMenu SelectWeapon_3");
		Assert.Equal(("4", "6", "3"), (shop.DamageLabel.text, shop.ClipSizeLabel.text, shop.AccuracyLabel.text));
		Assert.Equal("Buy weapon", shop.BuyEquipLabel.text);
		Assert.Equal("$60", shop.Weapon_3_Price.text);

		// Buying weapon 3 unlocks it, equips it and saves it at once, and the button then reads
		// Equipped.
		Game.Do("click WeaponsMenu BuyEquipWeapon");
		Assert.Equal(40, gm.Money);
		Assert.True(gm.Weapon_3_Unlocked);
		Assert.Equal(3, gm.PM.EquippedWeapon);
		Assert.Equal("Equipped", shop.BuyEquipLabel.text);
		Assert.Equal(1, PlayerPrefs.GetInt("Weapon_3_Unlocked"));

		// Weapon 4 costs 4 gold bars and no money.
		Game.Do("click WeaponsMenu SelectWeapon_4", "click WeaponsMenu BuyEquipWeapon");
		// Weapon 4 takes 4 of the 5 gold bars.
		Assert.Equal((40, 1), (gm.Money, gm.GoldBars));
		Assert.Equal(4, PlayerPrefs.GetInt("EquippedWeapon"));

		// Weapon 1, which is already owned, offers Equip instead of Buy.
		Game.Do("click WeaponsMenu SelectWeapon_1");
		Assert.Equal("Equip weapon", shop.BuyEquipLabel.text);
		Game.Do("click WeaponsMenu EquipWeapon");
		Assert.Equal(1, gm.PM.EquippedWeapon);

		Game.Do("click WeaponsMenu SelectTab_2");
		// Each tab shows its own prices: weapon 4 on tab 2 costs 12 gold bars, and weapon 2 on tab
		// 3 costs $210 and has damage 8.
		Assert.Equal(("$90", "12"), (shop.Weapon_1_Price.text, shop.Weapon_4_Price.text));
		Game.Do("click WeaponsMenu SelectTab_3", "click WeaponsMenu SelectWeapon_2");
		Assert.Equal(("$210", "8"), (shop.Weapon_2_Price.text, shop.DamageLabel.text));

		Game.Do("click WeaponsMenu SelectTab_4");
		// Tab 4 sells ammo and armor and hides the buy/equip button; pistol ammo starts at 30.
		Assert.False(shop.BuyEquipLabel.transform.parent.gameObject.activeSelf);
		Assert.Equal("30", shop.PistolAmmoInventoryAmmountLabel.text);
		Game.Do("click WeaponsMenu BuyPistolAmmo", "click WeaponsMenu BuyRifleAmmo", "click WeaponsMenu BuyBodyArmor");
		// Pistol ammo goes from 30 to 40, armor reaches 100, and the three buys together spend the
		// remaining 40 money.
		Assert.Equal((40, 40, 100), (gm.PM.PistolAmmo, gm.PM.RifleAmmo, gm.PM.BodyArmor));
		Assert.Equal(0, gm.Money);
		Assert.Equal("100", shop.BodyArmorAmmountLabel.text);
		Assert.Equal(100, PlayerPrefs.GetInt("BodyArmor"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void TheWeaponShopRefusesWhatTheMoneyOrGoldBarsDoNotCoverAndASecondArmor()
	{
		var gm = Game.New();
		var shop = Game.Get<WeaponShop>("WeaponsMenu");
		gm.Money = 25;
		gm.GoldBars = 11;
		// Weapon 4 on tab 2 is Weapon_8, priced at 12 gold bars on that tab, so 11 are not enough
		// and none are spent.
		Game.Do("click GameManager ShowWeaponMenu", "click WeaponsMenu SelectTab_2", "click WeaponsMenu SelectWeapon_4",
			"click WeaponsMenu BuyEquipWeapon");
		Assert.Equal("You do not have enough gold bars.\nWould you like to go to the shop?", PopText(2));
		Assert.False(gm.Weapon_8_Unlocked);
		Assert.Equal(11, gm.GoldBars);
		// Weapon 1 on tab 2 is Weapon_5 at $90, more than the 25 held.
		Game.Do("click PopMenu Click_Decline", "click WeaponsMenu SelectWeapon_1", "click WeaponsMenu BuyEquipWeapon");
		Assert.Equal("You do not have enough money.\nWould you like to go to the shop?", PopText(2));
		Assert.False(gm.Weapon_5_Unlocked);
		Assert.Equal("Buy weapon", shop.BuyEquipLabel.text);

		Game.Do("click PopMenu Click_Decline", "click WeaponsMenu SelectTab_4", "click WeaponsMenu BuyShotgunAmmo");
		// The shotgun ammo buy spends none of the 25 money, and a pop-up is open afterwards.
		Assert.Equal((25, 10), (gm.Money, gm.PM.ShotgunAmmo));
		Assert.True(gm.POPM.PopOpen);

		// With armor at 100, a second armor is refused and no money is taken.
		gm.PM.BodyArmor = 100;
		Game.Do("click PopMenu Click_Decline", "click WeaponsMenu BuyBodyArmor");
		Assert.Equal("You already have full armor.", PopText(2));
		Assert.Equal(25, gm.Money);

		// The gold bar pop-up leads to the shop's first tab (gold bars for real money).
		Game.Do("click PopMenu CloseMenu", "click WeaponsMenu SelectTab_2", "click WeaponsMenu SelectWeapon_4",
			"click WeaponsMenu BuyEquipWeapon", "click PopMenu Click_Accept");
		Assert.True(Program.Find("ShopMenu/Tab1").activeSelf);
		// Following the gold bar pop-up also closes the weapons menu.
		Assert.False(gm.WeaponsMenu.activeSelf);
	}

	[Fact]
	public void GoldBarsBuyMoneyAndTheStoreLeavesTheGoldBarsAsTheyWere()
	{
		var gm = Game.New();
		gm.GoldBars = 33;
		Game.Do("click GameManager ShowShopMenuTab_2", "click ShopMenu BuyMoney_2");
		// BuyMoney_2 trades 30 gold bars for 960 money, and BuyMoney_1 then trades the last 3 for
		// 90, making 1050.
		Assert.Equal((3, 960), (gm.GoldBars, gm.Money));
		// Holding exactly the price is enough.
		Game.Do("click ShopMenu BuyMoney_1");
		Assert.Equal((0, 1050), (gm.GoldBars, gm.Money));
		Assert.Equal("1.050", gm.MoneyLabel.text);
		Assert.Equal(1050, PlayerPrefs.GetInt("Money"));

		gm.GoldBars = 5;
		Game.Do("click GameManager ShowShopMenuTab_1");
		for (int i = 1; i <= 6; i++)
			Assert.Contains("did not complete", Game.Do("click ShopMenu BuyGoldBars_" + i));
		Assert.Equal(5, gm.GoldBars);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void MoneyForTooFewGoldBarsClosesTheShopWithAPopUpToTheGoldBarTab()
	{
		var gm = Game.New();
		gm.GoldBars = 599;
		Game.Do("click GameManager ShowShopMenuTab_2", "click ShopMenu BuyMoney_6");
		// 599 gold bars fall short of BuyMoney_6, so nothing changes and the shop closes behind
		// the pop-up.
		Assert.Equal((599, 0), (gm.GoldBars, gm.Money));
		Assert.Equal("You do not have enough gold bars.\nWould you like to go to the shop?", PopText(2));
		Assert.False(gm.ShopMenu.activeSelf);
		Game.Do("click PopMenu Click_Accept");
		Assert.True(Program.Find("ShopMenu/Tab1").activeSelf);
	}
}
