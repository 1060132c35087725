/*
 * Plays through skills, levels and the real estate production with typed commands on saves of the
 * tests' own, checking GameManager, PlayerManager, RealEstateMenu and PlayerPrefs. DeliverAPackage
 * plays a whole package mission from the street trigger to the drop-off, and two such deliveries
 * cross the level threshold. The real estate tests put items into slots, unlock items and slots
 * for gold bars, and then either force a slot's completion or back-date it before a restart. They
 * check the pay-out and the done menu in both cases.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>Skills and levels, and the real estate production.</summary>
public class ProgressTests
{
	/// <summary>A package mission from its street trigger to the delivery: +15 XP.</summary>
	static void DeliverAPackage(GameManager gm)
	{
		// The 2.1 s wait comes before the street trigger, and each step's pop-up is closed before
		// the next trigger.
		Game.Do("wait 2.1", "trigger ThirdPersonController StartMission_Package", "click PopMenu Click_Accept");
		Game.Do("trigger ThirdPersonController " + gm.TargetPackage.name, "click PopMenu CloseMenu");
		Game.Do("trigger ThirdPersonController " + gm.PackageDeliverySpot.name, "click PopMenu CloseMenu");
	}

	[Fact]
	public void MoreThan25XpALevelGivesTwoSkillPointsThatTheSkillsMenuSpends()
	{
		var gm = Game.SecondStart();
		var pm = gm.PM;
		Game.Do("click GameManager ShowSkillsMenu");
		// A second start shows 1 point in each skill, no skill points and level 1.
		Assert.Equal(new[] { "1", "1", "1", "0", "1" }, new[] { gm.SkillMenuHealthLabel.text, gm.SkillMenuStaminaLabel.text,
			gm.SkillMenuAimingLabel.text, gm.SkillMenuSkillPointsLabel.text, gm.SkillMenuLevelLabel.text });
		// With no skill points, UpgradeHealth changes nothing and health stays at 1.
		Game.Do("click GameManager UpgradeHealth", "click GameManager ShowSkillsMenu");
		Assert.Equal(1, pm.Player_Health);

		// 15 XP a delivery: 15, then 30 > 25 levels up.
		DeliverAPackage(gm);
		Assert.Equal((1, 15), (pm.Player_Level, pm.Player_Experience));
		DeliverAPackage(gm);
		// Crossing the threshold sets level 2, puts experience back to 0 instead of carrying the 5
		// over, and gives 2 skill points; the level is saved at once.
		Assert.Equal((2, 0, 2), (pm.Player_Level, pm.Player_Experience, pm.Player_SkillPoints));
		Assert.True(gm.LeveledUp.activeSelf);
		Assert.Equal(2, PlayerPrefs.GetInt("Player_Level"));

		// Opening the skills menu hides the level-up marker.
		Game.Do("click GameManager ShowSkillsMenu");
		Assert.False(gm.LeveledUp.activeSelf);
		// The two points buy stamina and aiming, and the third upgrade, health, is refused because
		// no points are left.
		Game.Do("click GameManager UpgradeStamina", "click GameManager UpgradeAiming", "click GameManager UpgradeHealth");
		Assert.Equal((1, 2, 2, 0), (pm.Player_Health, pm.Player_Stamina, pm.Player_Aiming, pm.Player_SkillPoints));
		Assert.Equal(("1", "2", "2", "0"), (gm.SkillMenuHealthLabel.text, gm.SkillMenuStaminaLabel.text,
			gm.SkillMenuAimingLabel.text, gm.SkillMenuSkillPointsLabel.text));
		Assert.Equal(20, pm.TotalStamina);
		Assert.Equal(2, PlayerPrefs.GetInt("Player_Aiming"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void AnItemProducesInAFreeSlotAndPaysWhenDueWithTheDoneMenu()
	{
		var gm = Game.SecondStart();
		var rem = gm.REM;
		// Four gold bars cover exactly item 2 and the second slot, at 2 each.
		gm.GoldBars = 4;
		Game.Do("click GameManager ShowRealEstateMenu");
		Assert.Equal("Beans", Program.Find("Item_1_NameLabel").GetComponent<UILabel>().text);
		// Item 1 goes into the free slot 1; after a 1 s wait its timer reads 00:00:58, and the
		// slot's item is saved in PlayerPrefs.
		Game.Do("click RealEstateMenu Click_Item_1", "wait 1");
		Assert.Same(rem.SuperMarket_Item_1, rem.Slot_1.mainTexture);
		Assert.Equal("00:00:58", rem.Slot_1_Timer.text);
		Assert.Equal(1, PlayerPrefs.GetInt("SuperMarket_Slot_1_Item"));

		// Item 2 is unlocked for 2 gold bars, a second slot bought for 2 more; it then produces there.
		Game.Do("click RealEstateMenu Click_Item_2");
		// The first click on item 2 only unlocks it, and slot 2 stays empty until it is bought.
		Assert.True(rem.SuperMarket_Item_2_Unlocked);
		Assert.Equal(0, rem.SuperMarket_Slot_2_Item);
		// The slot costs exactly the 2 gold bars left.
		Game.Do("click RealEstateMenu BuySlot", "click RealEstateMenu Click_Item_2", "wait 0.5");
		Assert.Equal((0, 2), (gm.GoldBars, rem.SuperMarketSlotAmmount));
		Assert.Equal(2, rem.SuperMarket_Slot_2_Item);
		// Item 2's timer reads 00:02:59 half a second after it starts.
		Assert.Equal("00:02:59", rem.Slot_2_Timer.text);
		// Clicking a busy slot empties it and shows the Empty texture again.
		Game.Do("click RealEstateMenu Click_Slot_2");
		Assert.Equal(0, rem.SuperMarket_Slot_2_Item);
		Assert.Same(rem.Empty, rem.Slot_2.mainTexture);

		// Tab 2 has its own slot count and lock state, and on tab 3 item 1 goes into the bar's
		// slot 1.
		Game.Do("click RealEstateMenu SelectTab_2");
		Assert.Equal((2, 1), (rem.SelectedTab, rem.RestaurantSlotAmmount));
		Assert.True(rem.Item_2_Lock.activeSelf);
		Game.Do("click RealEstateMenu SelectTab_3", "click RealEstateMenu Click_Item_1");
		Assert.Equal(1, rem.Bar_Slot_1_Item);

		// Slot 1's completion is set to 1, which counts as due; within 0.3 s it pays 5, frees the
		// slot, opens the done menu and updates both the money label and PlayerPrefs.
		Game.Do("click RealEstateMenu SelectTab_1", "set RealEstateMenu RealEstateMenu.SuperMarket_Slot_1_Completion 1", "wait 0.3");
		Assert.Equal(5, gm.Money);
		Assert.Equal(0, rem.SuperMarket_Slot_1_Item);
		Assert.True(gm.RealEstateDoneMenu.activeSelf);
		Assert.Equal("5", gm.MoneyLabel.text);
		Assert.Equal(5, PlayerPrefs.GetInt("Money"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void AnItemThatFinishedWhileTheGameWasClosedPaysOnceTheMenuIsOpened()
	{
		Game.New();
		// The save gets slot 1 holding item 3, with a completion one minute in the past stored as
		// DateTime ticks in a string, before the first Quit.
		PlayerPrefs.SetInt("SuperMarket_Slot_1_Item", 3);
		PlayerPrefs.SetString("SuperMarket_Slot_1_Completion", (DateTime.Now.Ticks - TimeSpan.TicksPerMinute).ToString());
		Game.Quit();
		var gm = Game.Restart();
		// The 1.1 s wait lets the loading screen go before the menu opens; item 3 then pays 45 and
		// its slot is cleared in PlayerPrefs.
		Game.Do("wait 1.1", "click GameManager ShowRealEstateMenu", "wait 0.3");
		Assert.Equal(45, gm.Money);
		Assert.True(gm.RealEstateDoneMenu.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("SuperMarket_Slot_1_Item"));
	}

	[Fact]
	public void WithoutEnoughGoldBarsItemsStayLockedSlotsAreNotAddedAndOneSlotHoldsOneItem()
	{
		var gm = Game.SecondStart();
		var rem = gm.REM;
		// One gold bar is below the price of 2 for both item 2 and the slot.
		gm.GoldBars = 1;
		Game.Do("click GameManager ShowRealEstateMenu", "click RealEstateMenu Click_Item_2");
		Assert.False(rem.SuperMarket_Item_2_Unlocked);
		Assert.Equal("You do not have enough gold bars.\nWould you like to go to the shop?", Game.Get<UILabel>("Layout_2_txt").text);
		// BuySlot with one gold bar adds no slot and spends nothing, and it leaves a pop-up open.
		Game.Do("click PopMenu Click_Decline", "click RealEstateMenu BuySlot");
		Assert.Equal((1, 1), (gm.GoldBars, rem.SuperMarketSlotAmmount));
		Assert.True(gm.POPM.PopOpen);
		Assert.True(rem.Slot_2_Lock.activeSelf);

		// Item 1 clicked twice fills only slot 1, because slot 2 is still locked.
		Game.Do("click PopMenu Click_Decline", "click RealEstateMenu Click_Item_1", "click RealEstateMenu Click_Item_1");
		Assert.Equal((1, 0), (rem.SuperMarket_Slot_1_Item, rem.SuperMarket_Slot_2_Item));

		// Exactly the price is enough.
		gm.GoldBars = 2;
		Game.Do("click RealEstateMenu Click_Item_2");
		Assert.True(rem.SuperMarket_Item_2_Unlocked);
		Assert.Equal(0, gm.GoldBars);
	}
}
