/*
 * Handles shop buttons. Six methods start a store purchase of a gold bar product through
 * Unibiller, and six trade gold bars for in-game money. Each trade checks GM.GoldBars against its
 * price, subtracts the bars, adds the money, saves through GM.SAVE and refreshes the money label.
 * When there are too few bars, it plays a click, opens a popup offering the shop and closes the
 * shop. The payout per bar rises with tier size, from 30 per bar at 3 bars to 40 per bar at 600.
 */
using UnityEngine;

public class ShopScript : MonoBehaviour {
public GameManager GM;
public GameObject Tab1;
public GameObject Tab2;

// Use this for initialization
void Start () {
	
}

public void BuyGoldBars_1()
{
	// Only starts the purchase, with an empty second argument; this class adds no gold bars
	// itself.
	Unibiller.initiatePurchase("vce_goldbars1", string.Empty);
}
public void BuyGoldBars_2()
{
	Unibiller.initiatePurchase("vce_goldbars2", string.Empty);
}
public void BuyGoldBars_3()
{
	Unibiller.initiatePurchase("vce_goldbars3", string.Empty);
}
public void BuyGoldBars_4()
{
	Unibiller.initiatePurchase("vce_goldbars4", string.Empty);
}
public void BuyGoldBars_5()
{
	Unibiller.initiatePurchase("vce_goldbars5", string.Empty);
}
public void BuyGoldBars_6()
{
	Unibiller.initiatePurchase("vce_goldbars6", string.Empty);
}

public void BuyMoney_1()
{
	// The check is >=, so exactly 3 bars buys this tier and leaves 0.
	if(GM.GoldBars >= 3)
	{
	Analytics.gua.sendEventHit("Shop", "Money for goldbars", "Money: +90 / Goldbars: -3", 0); // Event
	GM.SM.PlayBuyItem();
	// Bars and money change before the save, so a save that writes live values records the new
	// totals.
	GM.GoldBars -=  3;
	GM.Money	+=	90;
	GM.SAVE.SaveGame();
	GM.UpdateMoneyLabel();
	}else{
	GM.SM.PlayClick();
	// On this path nothing is deducted or saved.
	GM.POPM.NewPopMenu(2, false, 19, "You do not have enough gold bars.\nWould you like to go to the shop?", null, false, "No", "Yes");
	GM.CloseShop();
	}
}
public void BuyMoney_2()
{
	if(GM.GoldBars >= 30)
	{
		Analytics.gua.sendEventHit("Shop", "Money for goldbars", "Money: +960 / Goldbars: -30", 0); // Event
		GM.SM.PlayBuyItem();
		GM.GoldBars	-=	30;
		// 960 money for 30 bars is 32 per bar, against 30 per bar in the 3-bar tier.
		GM.Money	+=	960;
		GM.SAVE.SaveGame();
		GM.UpdateMoneyLabel();
	}else{
		GM.SM.PlayClick();
		GM.POPM.NewPopMenu(2, false, 19, "You do not have enough gold bars.\nWould you like to go to the shop?", null, false, "No", "Yes");
		GM.CloseShop();
	}
}
public	void	BuyMoney_3()
{
	if(GM.GoldBars >= 100)
	{
		Analytics.gua.sendEventHit("Shop", "Money for goldbars", "Money: +3400 / Goldbars: -100", 0); // Event
		GM.SM.PlayBuyItem();
		GM.GoldBars	-=	100;
		// 3400 for 100 bars is 34 per bar.
		GM.Money	+=	3400;
		GM.SAVE.SaveGame();
		GM.UpdateMoneyLabel();
	}else{
		GM.SM.PlayClick();
		GM.POPM.NewPopMenu(2, false, 19, "You do not have enough gold bars.\nWould you like to go to the shop?", null, false, "No", "Yes");
		GM.CloseShop();
	}
}
public	void	BuyMoney_4()
{
	if(GM.GoldBars >= 180)
	{
		Analytics.gua.sendEventHit("Shop", "Money for goldbars", "Money: +6480 / Goldbars: -180", 0); // Event
		GM.SM.PlayBuyItem();
		GM.GoldBars	-=	180;
		// 6480 for 180 bars is 36 per bar.
		GM.Money	+=	6480;
		GM.SAVE.SaveGame();
		GM.UpdateMoneyLabel();
	}else{
		GM.SM.PlayClick();
		GM.POPM.NewPopMenu(2, false, 19, "You do not have enough gold bars.\nWould you like to go to the shop?", null, false, "No", "Yes");
		GM.CloseShop();
	}
}
public	void	BuyMoney_5()
{
	if(GM.GoldBars >= 300)
	{
		Analytics.gua.sendEventHit("Shop", "Money for goldbars", "Money: +11400 / Goldbars: -300", 0); // Event
		GM.SM.PlayBuyItem();
		GM.GoldBars	-=	300;
		// 11400 for 300 bars is 38 per bar.
		GM.Money	+=	11400;
		GM.SAVE.SaveGame();
		GM.UpdateMoneyLabel();
	}else{
		GM.SM.PlayClick();
		GM.POPM.NewPopMenu(2, false, 19, "You do not have enough gold bars.\nWould you like to go to the shop?", null, false, "No", "Yes");
		GM.CloseShop();
	}
}
public	void	BuyMoney_6()
{
	if(GM.GoldBars >= 600)
	{
		Analytics.gua.sendEventHit("Shop", "Money for goldbars", "Money: +24000 / Goldbars: -600", 0); // Event
		GM.SM.PlayBuyItem();
		GM.GoldBars	-=	600;
		// 24000 for 600 bars is 40 per bar, the highest rate of the six tiers.
		GM.Money	+=	24000;
		GM.SAVE.SaveGame();
		GM.UpdateMoneyLabel();
	}else{
		GM.SM.PlayClick();
		GM.POPM.NewPopMenu(2, false, 19, "You do not have enough gold bars.\nWould you like to go to the shop?", null, false, "No", "Yes");
		GM.CloseShop();
	}
}

}
