/*
 * Runs an in-game shop screen with three weapon tabs (pistols, rifles and shotguns) of four slots
 * each, plus a fourth tab that sells ammo and body armor. Each weapon tab reuses the same four
 * buttons and maps them to weapon IDs 1–12, so the selected tab and slot together decide which
 * weapon the stats, icons and the buy/equip button refer to. Ownership flags, money, gold bars,
 * ammo and the equipped weapon all live on the shared GM object and its PM, WI, SM, SAVE and POPM
 * members. Every purchase changes that shared state and then calls SaveGame before refreshing the
 * labels and icons.
 */
using UnityEngine;

public class WeaponShop : MonoBehaviour
{
	/// <summary>
	/// Shared state read and written by every method here: money and gold bars, the
	/// Weapon_N_Unlocked flags, and the PM stats and inventory that purchases change.
	/// </summary>
	public GameManager GM;
	/// <summary>
	/// Holds 1–3 for the weapon tabs and 4 for the ammo/armor tab; ResetIcons and the SelectWeapon
	/// methods branch on it to turn a slot number into a weapon ID.
	/// </summary>
	public int SelectedTab = 1;
	/// <summary>
	/// Holds a weapon ID from 1 to 12 while a weapon tab is open, or 0 after the ammo tab is
	/// opened. The inspector default is overwritten as soon as Start opens tab 1.
	/// </summary>
	public int SelectedWeapon = 1;
	public GameObject TextBlackAlpha;
	public GameObject PistolAmmoButton;
	public GameObject RifleAmmoButton;
	public GameObject ShotgunAmmoButton;
	public GameObject BodyArmorButton;
	public GameObject TextDamageLabel;
	public GameObject TextClipSizeLabel;
	public GameObject TextAccuracyLabel;
	public UILabel DamageLabel;
	public UILabel ClipSizeLabel;
	public UILabel AccuracyLabel;
	public UILabel BuyEquipLabel;
	public UILabel PistolAmmoPriceLabel;
	public UILabel PistolAmmoAmmountLabel;
	public UILabel PistolAmmoInventoryAmmountLabel;
	public UILabel RifleAmmoPriceLabel;
	public UILabel RifleAmmoAmmountLabel;
	public UILabel RifleAmmoInventoryAmmountLabel;
	public UILabel ShotgunAmmoPriceLabel;
	public UILabel ShotgunAmmoAmmountLabel;
	public UILabel ShotgunAmmoInventoryAmmountLabel;
	public UILabel BodyArmorPriceLabel;
	public UILabel BodyArmorAmmountLabel;
	public UILabel Weapon_1_Price;
	public UILabel Weapon_2_Price;
	public UILabel Weapon_3_Price;
	public UILabel Weapon_4_Price;
	/// <summary>
	/// The same four slot sprites serve all three weapon tabs; slot k on tab n stands for weapon ID
	/// (n - 1) * 4 + k, so slot 3 on tab 2 is weapon 7.
	/// </summary>
	public UISprite Button_1;
	public UISprite Button_2;
	public UISprite Button_3;
	public UISprite Button_4;
	public UITexture Button_1_Texture;
	public UITexture Button_2_Texture;
	public UITexture Button_3_Texture;
	public UITexture Button_4_Texture;
	/// <summary>
	/// Corner badge for each slot; ResetIcons sets it to "dollar_icon", "owned_icon" or
	/// "equipped_icon".
	/// </summary>
	public UISprite Button_1_Owned_Texture;
	public UISprite Button_2_Owned_Texture;
	public UISprite Button_3_Owned_Texture;
	public UISprite Button_4_Owned_Texture;
	/// <summary>
	/// Four pictures per weapon tab; the SelectTab methods copy one set of four into the slot
	/// textures.
	/// </summary>
	public Texture2D Texture_Pistol_1;
	public Texture2D Texture_Pistol_2;
	public Texture2D Texture_Pistol_3;
	public Texture2D Texture_Pistol_4;
	public Texture2D Texture_Rifle_1;
	public Texture2D Texture_Rifle_2;
	public Texture2D Texture_Rifle_3;
	public Texture2D Texture_Rifle_4;
	public Texture2D Texture_Shotgun_1;
	public Texture2D Texture_Shotgun_2;
	public Texture2D Texture_Shotgun_3;
	public Texture2D Texture_Shotgun_4;

	private void Start()
	{
		// Opening on tab 1 fills in every label and selects slot 1, so the buy/equip label has a
		// value before any button is pressed.
		this.SelectTab_1();
	}

	/// <summary>
	/// The text on the buy/equip label stands in for the selected weapon's state. "Equip weapon"
	/// means owned, "Equipped" means nothing is done, and any other text starts a purchase. Because
	/// of this, the SelectWeapon methods must have set the label for the current SelectedWeapon
	/// before this runs.
	/// </summary>
	public void BuyEquipWeapon()
	{
		if (this.BuyEquipLabel.text == "Equip weapon")
		{
			this.EquipWeapon();
		}
		else if (this.BuyEquipLabel.text != "Equipped")
		{
			// The fourth slot of each weapon tab (IDs 4, 8 and 12) is paid for in gold bars, and
			// every other weapon in money. The SelectTab methods match this by leaving the "$" off
			// the fourth price label.
			if (this.SelectedWeapon != 4 && this.SelectedWeapon != 8 && this.SelectedWeapon != 12)
			{
				// The price comes from GM.PM.WeaponPrice, not from the slot, so it is only right
				// if the last stats loaded into PM were for SelectedWeapon. The SelectWeapon
				// methods do this by calling SetWeaponInformation with true.
				if (this.GM.Money >= this.GM.PM.WeaponPrice)
				{
					this.GM.SM.PlayBuyItem();
					// The cost is taken before UnlockWeapon sets the flag. The saves in
					// UnlockWeapon, here and in EquipWeapon then write the lower balance together
					// with the new ownership, and the new weapon is equipped at once.
					this.GM.Money -= this.GM.PM.WeaponPrice;
					this.UnlockWeapon(this.SelectedWeapon);
					this.GM.SAVE.SaveGame(false);
					this.BuyEquipLabel.text = "Equip weapon";
					this.ResetIcons();
					this.EquipWeapon();
				}
				else
				{
					this.GM.SM.PlayClick();
					// A failed purchase only plays a click and opens a popup offering the shop; no
					// balance or flag is changed.
					this.GM.POPM.NewPopMenu(2, false, 5, "You do not have enough money.\nWould you like to go to the shop?", null, false, "No", "Yes");
				}
			}
			else if (this.GM.GoldBars >= this.GM.PM.WeaponPrice)
			{
				this.GM.SM.PlayBuyItem();
				this.GM.GoldBars -= this.GM.PM.WeaponPrice;
				this.UnlockWeapon(this.SelectedWeapon);
				this.GM.SAVE.SaveGame(false);
				this.BuyEquipLabel.text = "Equip weapon";
				this.ResetIcons();
				this.EquipWeapon();
			}
			else
			{
				this.GM.SM.PlayClick();
				this.GM.POPM.NewPopMenu(2, false, 19, "You do not have enough gold bars.\nWould you like to go to the shop?", null, false, "No", "Yes");
			}
		}
	}

	/// <summary>
	/// Also called directly by BuyEquipWeapon for owned weapons. It records the ID in
	/// PM.EquippedWeapon and saves before PM.EquipWeapon runs, then sets the label to "Equipped".
	/// The label change makes a second press of the buy/equip button do nothing.
	/// </summary>
	public void EquipWeapon()
	{
		this.GM.PM.EquippedWeapon = this.SelectedWeapon;
		this.GM.SAVE.SaveGame(false);
		// ResetIcons is called after the ID is stored so that the equipped badge moves to this
		// slot and the previous one drops back to its owned badge.
		this.GM.PM.EquipWeapon();
		this.BuyEquipLabel.text = "Equipped";
		this.ResetIcons();
	}

	/// <summary>
	/// Buys one bundle of pistol ammo: with the defaults of price 10 and amount 10, a balance of 25
	/// becomes 15 and PistolAmmo rises by 10. Ammo has no upper limit, and the analytics event is
	/// sent before the balance changes. The rifle and shotgun versions below follow the same steps
	/// with their own price, amount and label.
	/// </summary>
	public void BuyPistolAmmo()
	{
		if (this.GM.Money >= this.PistolAmmoPrice)
		{
			Analytics.gua.sendEventHit("WeaponShop", "Bought Ammo", "Pistol Ammo", 0);
			this.GM.SM.PlayBuyItem();
			this.GM.Money -= this.PistolAmmoPrice;
			this.GM.PM.PistolAmmo += this.PistolAmmoAmmount;
			this.GM.SAVE.SaveGame(false);
			// Only the inventory count label is refreshed; the price and bundle-size labels set by
			// SelectTab_4 stay the same.
			this.PistolAmmoInventoryAmmountLabel.text = this.GM.PM.PistolAmmo.ToString();
			this.ResetIcons();
		}
		else
		{
			this.GM.SM.PlayClick();
			this.GM.POPM.NewPopMenu(2, false, 5, "You do not have enough money.\nWould you like to go to the shop?", null, false, "No", "Yes");
		}
	}

	public void BuyRifleAmmo()
	{
		if (this.GM.Money >= this.RifleAmmoPrice)
		{
			Analytics.gua.sendEventHit("WeaponShop", "Bought Ammo", "Rifle Ammo", 0);
			this.GM.SM.PlayBuyItem();
			this.GM.Money -= this.RifleAmmoPrice;
			this.GM.PM.RifleAmmo += this.RifleAmmoAmmount;
			this.GM.SAVE.SaveGame(false);
			this.RifleAmmoInventoryAmmountLabel.text = this.GM.PM.RifleAmmo.ToString();
			this.ResetIcons();
		}
		else
		{
			this.GM.SM.PlayClick();
			this.GM.POPM.NewPopMenu(2, false, 5, "You do not have enough money.\nWould you like to go to the shop?", null, false, "No", "Yes");
		}
	}

	public void BuyShotgunAmmo()
	{
		if (this.GM.Money >= this.ShotgunAmmoPrice)
		{
			Analytics.gua.sendEventHit("WeaponShop", "Bought Ammo", "Shotgun Ammo", 0);
			this.GM.SM.PlayBuyItem();
			this.GM.Money -= this.ShotgunAmmoPrice;
			this.GM.PM.ShotgunAmmo += this.ShotgunAmmoAmmount;
			this.GM.SAVE.SaveGame(false);
			this.ShotgunAmmoInventoryAmmountLabel.text = this.GM.PM.ShotgunAmmo.ToString();
			this.ResetIcons();
		}
		else
		{
			this.GM.SM.PlayClick();
			this.GM.POPM.NewPopMenu(2, false, 5, "You do not have enough money.\nWould you like to go to the shop?", null, false, "No", "Yes");
		}
	}

	/// <summary>
	/// The money check comes first, so a player without enough money gets the money popup even when
	/// armor is already full.
	/// </summary>
	public void BuyBodyArmor()
	{
		if (this.GM.Money >= this.BodyArmorPrice)
		{
			// Armor can only be bought below 100. One purchase adds 100 and then clamps, so 40
			// becomes 140 and is cut back to 100; any value under 100 ends at exactly 100.
			if (this.GM.PM.BodyArmor < 100)
			{
				Analytics.gua.sendEventHit("WeaponShop", "Bought Armor", "Body Armor", 0);
				this.GM.SM.PlayBuyItem();
				this.GM.Money -= this.BodyArmorPrice;
				this.GM.PM.BodyArmor += 100;
				if (this.GM.PM.BodyArmor > 100)
				{
					this.GM.PM.BodyArmor = 100;
				}
				this.GM.SAVE.SaveGame(false);
				this.BodyArmorAmmountLabel.text = this.GM.PM.BodyArmor.ToString();
				this.ResetIcons();
			}
			else
			{
				this.GM.SM.PlayClick();
				// Uses popup settings different from the money popups, with empty button texts,
				// and nothing is charged.
				this.GM.POPM.NewPopMenu(2, true, 0, "You already have full armor.", null, false, string.Empty, string.Empty);
			}
		}
		else
		{
			this.GM.SM.PlayClick();
			this.GM.POPM.NewPopMenu(2, false, 5, "You do not have enough money.\nWould you like to go to the shop?", null, false, "No", "Yes");
		}
	}

	/// <summary>
	/// Shows the weapon controls and hides the ammo/armor buttons, loads the pistol pictures,
	/// selects slot 1 and then fills the four price labels for weapons 1–4.
	/// </summary>
	public void SelectTab_1()
	{
		this.GM.SM.PlayClick();
		this.SelectedTab = 1;
		this.Button_1.gameObject.SetActive(true);
		this.Button_2.gameObject.SetActive(true);
		this.Button_3.gameObject.SetActive(true);
		this.Button_4.gameObject.SetActive(true);
		this.BuyEquipLabel.transform.parent.gameObject.SetActive(true);
		this.TextDamageLabel.SetActive(true);
		this.TextClipSizeLabel.SetActive(true);
		this.TextAccuracyLabel.SetActive(true);
		this.PistolAmmoButton.gameObject.SetActive(false);
		this.RifleAmmoButton.gameObject.SetActive(false);
		this.ShotgunAmmoButton.gameObject.SetActive(false);
		this.BodyArmorButton.gameObject.SetActive(false);
		this.TextBlackAlpha.SetActive(true);
		this.Button_1_Texture.GetComponent<UITexture>().mainTexture = this.Texture_Pistol_1;
		this.Button_2_Texture.GetComponent<UITexture>().mainTexture = this.Texture_Pistol_2;
		this.Button_3_Texture.GetComponent<UITexture>().mainTexture = this.Texture_Pistol_3;
		this.Button_4_Texture.GetComponent<UITexture>().mainTexture = this.Texture_Pistol_4;
		// ResetIcons runs here, before the price loop, so the "$-" it writes for owned slots is
		// written again by the loop below. That gives the fourth slot "-" instead of "$-".
		this.ResetIcons();
		this.ResetAllButtons();
		// Clearing SelectedWeapon first means SelectWeapon_1 alone picks the ID for this tab,
		// which is 1 here.
		this.SelectedWeapon = 0;
		this.SelectWeapon_1();
		// Each SetWeaponInformation call with false is followed right away by a read of
		// GM.WI.WeaponPrice, so each label shows the price of the weapon just loaded. These calls
		// run after SelectWeapon_1, so the stats labels already hold slot 1's values from PM.
		this.GM.WI.SetWeaponInformation(1, false);
		if (!this.GM.Weapon_1_Unlocked)
		{
			this.Weapon_1_Price.text = "$" + this.GM.WI.WeaponPrice.ToString();
		}
		else
		{
			this.Weapon_1_Price.text = "$-";
		}
		this.GM.WI.SetWeaponInformation(2, false);
		if (!this.GM.Weapon_2_Unlocked)
		{
			this.Weapon_2_Price.text = "$" + this.GM.WI.WeaponPrice.ToString();
		}
		else
		{
			this.Weapon_2_Price.text = "$-";
		}
		this.GM.WI.SetWeaponInformation(3, false);
		if (!this.GM.Weapon_3_Unlocked)
		{
			this.Weapon_3_Price.text = "$" + this.GM.WI.WeaponPrice.ToString();
		}
		else
		{
			this.Weapon_3_Price.text = "$-";
		}
		this.GM.WI.SetWeaponInformation(4, false);
		if (!this.GM.Weapon_4_Unlocked)
		{
			// This slot is priced in gold bars (see BuyEquipWeapon), so its price is shown without
			// the "$" sign.
			this.Weapon_4_Price.text = this.GM.WI.WeaponPrice.ToString();
		}
		else
		{
			this.Weapon_4_Price.text = "-";
		}
	}

	/// <summary>
	/// Same steps as SelectTab_1 for the rifle tab: the slots map to weapon IDs 5–8 and use the
	/// rifle pictures.
	/// </summary>
	public void SelectTab_2()
	{
		this.GM.SM.PlayClick();
		this.SelectedTab = 2;
		this.Button_1.gameObject.SetActive(true);
		this.Button_2.gameObject.SetActive(true);
		this.Button_3.gameObject.SetActive(true);
		this.Button_4.gameObject.SetActive(true);
		this.TextBlackAlpha.SetActive(true);
		this.BuyEquipLabel.transform.parent.gameObject.SetActive(true);
		this.TextDamageLabel.SetActive(true);
		this.TextClipSizeLabel.SetActive(true);
		this.TextAccuracyLabel.SetActive(true);
		this.PistolAmmoButton.gameObject.SetActive(false);
		this.RifleAmmoButton.gameObject.SetActive(false);
		this.ShotgunAmmoButton.gameObject.SetActive(false);
		this.BodyArmorButton.gameObject.SetActive(false);
		this.Button_1_Texture.GetComponent<UITexture>().mainTexture = this.Texture_Rifle_1;
		this.Button_2_Texture.GetComponent<UITexture>().mainTexture = this.Texture_Rifle_2;
		this.Button_3_Texture.GetComponent<UITexture>().mainTexture = this.Texture_Rifle_3;
		this.Button_4_Texture.GetComponent<UITexture>().mainTexture = this.Texture_Rifle_4;
		this.ResetIcons();
		this.ResetAllButtons();
		this.SelectedWeapon = 0;
		this.SelectWeapon_1();
		this.GM.WI.SetWeaponInformation(5, false);
		if (!this.GM.Weapon_5_Unlocked)
		{
			this.Weapon_1_Price.text = "$" + this.GM.WI.WeaponPrice.ToString();
		}
		else
		{
			this.Weapon_1_Price.text = "$-";
		}
		this.GM.WI.SetWeaponInformation(6, false);
		if (!this.GM.Weapon_6_Unlocked)
		{
			this.Weapon_2_Price.text = "$" + this.GM.WI.WeaponPrice.ToString();
		}
		else
		{
			this.Weapon_2_Price.text = "$-";
		}
		this.GM.WI.SetWeaponInformation(7, false);
		if (!this.GM.Weapon_7_Unlocked)
		{
			this.Weapon_3_Price.text = "$" + this.GM.WI.WeaponPrice.ToString();
		}
		else
		{
			this.Weapon_3_Price.text = "$-";
		}
		this.GM.WI.SetWeaponInformation(8, false);
		if (!this.GM.Weapon_8_Unlocked)
		{
			this.Weapon_4_Price.text = this.GM.WI.WeaponPrice.ToString();
		}
		else
		{
			this.Weapon_4_Price.text = "-";
		}
	}

	/// <summary>
	/// Same steps as SelectTab_1 for the shotgun tab: the slots map to weapon IDs 9–12 and use the
	/// shotgun pictures.
	/// </summary>
	public void SelectTab_3()
	{
		this.GM.SM.PlayClick();
		this.SelectedTab = 3;
		this.Button_1.gameObject.SetActive(true);
		this.Button_2.gameObject.SetActive(true);
		this.Button_3.gameObject.SetActive(true);
		this.TextBlackAlpha.SetActive(true);
		this.Button_4.gameObject.SetActive(true);
		this.BuyEquipLabel.transform.parent.gameObject.SetActive(true);
		this.TextDamageLabel.SetActive(true);
		this.TextClipSizeLabel.SetActive(true);
		this.TextAccuracyLabel.SetActive(true);
		this.PistolAmmoButton.gameObject.SetActive(false);
		this.RifleAmmoButton.gameObject.SetActive(false);
		this.ShotgunAmmoButton.gameObject.SetActive(false);
		this.BodyArmorButton.gameObject.SetActive(false);
		this.Button_1_Texture.GetComponent<UITexture>().mainTexture = this.Texture_Shotgun_1;
		this.Button_2_Texture.GetComponent<UITexture>().mainTexture = this.Texture_Shotgun_2;
		this.Button_3_Texture.GetComponent<UITexture>().mainTexture = this.Texture_Shotgun_3;
		this.Button_4_Texture.GetComponent<UITexture>().mainTexture = this.Texture_Shotgun_4;
		this.ResetIcons();
		this.ResetAllButtons();
		this.SelectedWeapon = 0;
		this.SelectWeapon_1();
		this.GM.WI.SetWeaponInformation(9, false);
		if (!this.GM.Weapon_9_Unlocked)
		{
			this.Weapon_1_Price.text = "$" + this.GM.WI.WeaponPrice.ToString();
		}
		else
		{
			this.Weapon_1_Price.text = "$-";
		}
		this.GM.WI.SetWeaponInformation(10, false);
		if (!this.GM.Weapon_10_Unlocked)
		{
			this.Weapon_2_Price.text = "$" + this.GM.WI.WeaponPrice.ToString();
		}
		else
		{
			this.Weapon_2_Price.text = "$-";
		}
		this.GM.WI.SetWeaponInformation(11, false);
		if (!this.GM.Weapon_11_Unlocked)
		{
			this.Weapon_3_Price.text = "$" + this.GM.WI.WeaponPrice.ToString();
		}
		else
		{
			this.Weapon_3_Price.text = "$-";
		}
		this.GM.WI.SetWeaponInformation(12, false);
		if (!this.GM.Weapon_12_Unlocked)
		{
			this.Weapon_4_Price.text = this.GM.WI.WeaponPrice.ToString();
		}
		else
		{
			this.Weapon_4_Price.text = "-";
		}
	}

	/// <summary>
	/// Hides the weapon slots, stats and buy/equip button and shows the ammo and armor buttons with
	/// their price, bundle size and current inventory.
	/// </summary>
	public void SelectTab_4()
	{
		this.GM.SM.PlayClick();
		this.SelectedTab = 4;
		this.Button_1.gameObject.SetActive(false);
		this.Button_2.gameObject.SetActive(false);
		this.Button_3.gameObject.SetActive(false);
		this.Button_4.gameObject.SetActive(false);
		this.BuyEquipLabel.transform.parent.gameObject.SetActive(false);
		this.TextDamageLabel.SetActive(false);
		this.TextClipSizeLabel.SetActive(false);
		this.TextAccuracyLabel.SetActive(false);
		this.TextBlackAlpha.SetActive(false);
		// The weapon price labels are blanked here, and ResetIcons has no branch for tab 4, so it
		// leaves them blank.
		this.Weapon_1_Price.text = string.Empty;
		this.Weapon_2_Price.text = string.Empty;
		this.Weapon_3_Price.text = string.Empty;
		this.Weapon_4_Price.text = string.Empty;
		this.ResetIcons();
		this.ResetAllButtons();
		// SelectedWeapon is 0 while this tab is open, and no SelectWeapon call follows, so the
		// buy/equip state stays as the last weapon tab left it until a weapon tab is opened again.
		this.SelectedWeapon = 0;
		this.PistolAmmoButton.gameObject.SetActive(true);
		this.RifleAmmoButton.gameObject.SetActive(true);
		this.ShotgunAmmoButton.gameObject.SetActive(true);
		this.BodyArmorButton.gameObject.SetActive(true);
		this.PistolAmmoPriceLabel.text = "$" + this.PistolAmmoPrice.ToString();
		this.PistolAmmoAmmountLabel.text = this.PistolAmmoAmmount.ToString();
		this.PistolAmmoInventoryAmmountLabel.text = this.GM.PM.PistolAmmo.ToString();
		this.RifleAmmoPriceLabel.text = "$" + this.RifleAmmoPrice.ToString();
		this.RifleAmmoAmmountLabel.text = this.RifleAmmoAmmount.ToString();
		this.RifleAmmoInventoryAmmountLabel.text = this.GM.PM.RifleAmmo.ToString();
		this.ShotgunAmmoPriceLabel.text = "$" + this.ShotgunAmmoPrice.ToString();
		this.ShotgunAmmoAmmountLabel.text = this.ShotgunAmmoAmmount.ToString();
		this.ShotgunAmmoInventoryAmmountLabel.text = this.GM.PM.ShotgunAmmo.ToString();
		this.BodyArmorPriceLabel.text = "$" + this.BodyArmorPrice.ToString();
		this.BodyArmorAmmountLabel.text = this.GM.PM.BodyArmor.ToString();
	}

	/// <summary>
	/// Sets each slot's badge for the open weapon tab in two passes. The first pass picks owned or
	/// dollar from the unlock flags, and the second pass replaces the badge of the equipped weapon.
	/// It writes "$-" into an owned slot's price but never resets the price of a locked slot; that
	/// text comes from the SelectTab methods.
	/// </summary>
	private void ResetIcons()
	{
		if (this.SelectedTab == 1)
		{
			if (this.GM.Weapon_1_Unlocked)
			{
				this.Button_1_Owned_Texture.spriteName = "owned_icon";
				this.Weapon_1_Price.text = "$-";
			}
			else
			{
				this.Button_1_Owned_Texture.spriteName = "dollar_icon";
			}
			if (this.GM.Weapon_2_Unlocked)
			{
				this.Button_2_Owned_Texture.spriteName = "owned_icon";
				this.Weapon_2_Price.text = "$-";
			}
			else
			{
				this.Button_2_Owned_Texture.spriteName = "dollar_icon";
			}
			if (this.GM.Weapon_3_Unlocked)
			{
				this.Button_3_Owned_Texture.spriteName = "owned_icon";
				this.Weapon_3_Price.text = "$-";
			}
			else
			{
				this.Button_3_Owned_Texture.spriteName = "dollar_icon";
			}
			if (this.GM.Weapon_4_Unlocked)
			{
				this.Button_4_Owned_Texture.spriteName = "owned_icon";
				this.Weapon_4_Price.text = "$-";
			}
			else
			{
				this.Button_4_Owned_Texture.spriteName = "dollar_icon";
			}
			// This check runs after the ownership pass so that the equipped badge wins over the
			// owned badge. At most one slot matches, because EquippedWeapon holds a single ID.
			if (this.GM.PM.EquippedWeapon == 1)
			{
				this.Button_1_Owned_Texture.spriteName = "equipped_icon";
			}
			if (this.GM.PM.EquippedWeapon == 2)
			{
				this.Button_2_Owned_Texture.spriteName = "equipped_icon";
			}
			if (this.GM.PM.EquippedWeapon == 3)
			{
				this.Button_3_Owned_Texture.spriteName = "equipped_icon";
			}
			if (this.GM.PM.EquippedWeapon == 4)
			{
				this.Button_4_Owned_Texture.spriteName = "equipped_icon";
			}
		}
		if (this.SelectedTab == 2)
		{
			if (this.GM.Weapon_5_Unlocked)
			{
				this.Button_1_Owned_Texture.spriteName = "owned_icon";
				this.Weapon_1_Price.text = "$-";
			}
			else
			{
				this.Button_1_Owned_Texture.spriteName = "dollar_icon";
			}
			if (this.GM.Weapon_6_Unlocked)
			{
				this.Button_2_Owned_Texture.spriteName = "owned_icon";
				this.Weapon_2_Price.text = "$-";
			}
			else
			{
				this.Button_2_Owned_Texture.spriteName = "dollar_icon";
			}
			if (this.GM.Weapon_7_Unlocked)
			{
				this.Button_3_Owned_Texture.spriteName = "owned_icon";
				this.Weapon_3_Price.text = "$-";
			}
			else
			{
				this.Button_3_Owned_Texture.spriteName = "dollar_icon";
			}
			if (this.GM.Weapon_8_Unlocked)
			{
				this.Button_4_Owned_Texture.spriteName = "owned_icon";
				this.Weapon_4_Price.text = "$-";
			}
			else
			{
				this.Button_4_Owned_Texture.spriteName = "dollar_icon";
			}
			if (this.GM.PM.EquippedWeapon == 5)
			{
				this.Button_1_Owned_Texture.spriteName = "equipped_icon";
			}
			if (this.GM.PM.EquippedWeapon == 6)
			{
				this.Button_2_Owned_Texture.spriteName = "equipped_icon";
			}
			if (this.GM.PM.EquippedWeapon == 7)
			{
				this.Button_3_Owned_Texture.spriteName = "equipped_icon";
			}
			if (this.GM.PM.EquippedWeapon == 8)
			{
				this.Button_4_Owned_Texture.spriteName = "equipped_icon";
			}
		}
		if (this.SelectedTab == 3)
		{
			if (this.GM.Weapon_9_Unlocked)
			{
				this.Button_1_Owned_Texture.spriteName = "owned_icon";
				this.Weapon_1_Price.text = "$-";
			}
			else
			{
				this.Button_1_Owned_Texture.spriteName = "dollar_icon";
			}
			if (this.GM.Weapon_10_Unlocked)
			{
				this.Button_2_Owned_Texture.spriteName = "owned_icon";
				this.Weapon_2_Price.text = "$-";
			}
			else
			{
				this.Button_2_Owned_Texture.spriteName = "dollar_icon";
			}
			if (this.GM.Weapon_11_Unlocked)
			{
				this.Button_3_Owned_Texture.spriteName = "owned_icon";
				this.Weapon_3_Price.text = "$-";
			}
			else
			{
				this.Button_3_Owned_Texture.spriteName = "dollar_icon";
			}
			if (this.GM.Weapon_12_Unlocked)
			{
				this.Button_4_Owned_Texture.spriteName = "owned_icon";
				this.Weapon_4_Price.text = "$-";
			}
			else
			{
				this.Button_4_Owned_Texture.spriteName = "dollar_icon";
			}
			if (this.GM.PM.EquippedWeapon == 9)
			{
				this.Button_1_Owned_Texture.spriteName = "equipped_icon";
			}
			if (this.GM.PM.EquippedWeapon == 10)
			{
				this.Button_2_Owned_Texture.spriteName = "equipped_icon";
			}
			if (this.GM.PM.EquippedWeapon == 11)
			{
				this.Button_3_Owned_Texture.spriteName = "equipped_icon";
			}
			if (this.GM.PM.EquippedWeapon == 12)
			{
				this.Button_4_Owned_Texture.spriteName = "equipped_icon";
			}
		}
	}

	/// <summary>
	/// Returns all four slots to the unselected sprite in all three button states and sets the
	/// stats to "-". The SelectWeapon methods call it first and then highlight their own slot.
	/// </summary>
	private void ResetAllButtons()
	{
		this.Button_1.spriteName = "BlackAlphaSquare";
		this.Button_2.spriteName = "BlackAlphaSquare";
		this.Button_3.spriteName = "BlackAlphaSquare";
		this.Button_4.spriteName = "BlackAlphaSquare";
		this.Button_1.GetComponent<UIButton>().normalSprite = "BlackAlphaSquare";
		this.Button_2.GetComponent<UIButton>().normalSprite = "BlackAlphaSquare";
		this.Button_3.GetComponent<UIButton>().normalSprite = "BlackAlphaSquare";
		this.Button_4.GetComponent<UIButton>().normalSprite = "BlackAlphaSquare";
		this.Button_1.GetComponent<UIButton>().hoverSprite = "BlackAlphaSquare";
		this.Button_2.GetComponent<UIButton>().hoverSprite = "BlackAlphaSquare";
		this.Button_3.GetComponent<UIButton>().hoverSprite = "BlackAlphaSquare";
		this.Button_4.GetComponent<UIButton>().hoverSprite = "BlackAlphaSquare";
		this.DamageLabel.text = "-";
		this.ClipSizeLabel.text = "-";
		this.AccuracyLabel.text = "-";
	}

	/// <summary>
	/// Loads the stats of the tab's first weapon (ID 1, 5 or 9) and sets SelectedWeapon. It then
	/// highlights slot 1 and sets the buy/equip label that BuyEquipWeapon reads. On tab 4 no branch
	/// matches, so SelectedWeapon is left unchanged.
	/// </summary>
	public void SelectWeapon_1()
	{
		this.GM.SM.PlayClick();
		if (this.SelectedTab == 1)
		{
			this.GM.WI.SetWeaponInformation(1, true);
			this.SelectedWeapon = 1;
		}
		if (this.SelectedTab == 2)
		{
			this.GM.WI.SetWeaponInformation(5, true);
			this.SelectedWeapon = 5;
		}
		if (this.SelectedTab == 3)
		{
			this.GM.WI.SetWeaponInformation(9, true);
			this.SelectedWeapon = 9;
		}
		this.ResetAllButtons();
		// The damage shown is per shot: a weapon with WeaponDamage 12 and BulletsPerShot 5 shows
		// 60. All three stats are read from PM after the SetWeaponInformation call above.
		this.DamageLabel.text = (this.GM.PM.WeaponDamage * this.GM.PM.BulletsPerShot).ToString();
		this.ClipSizeLabel.text = this.GM.PM.WeaponClipSize.ToString();
		this.AccuracyLabel.text = this.GM.PM.WeaponAccuracy.ToString();
		// The sprite and the UIButton normal and hover sprites are all set, so the highlight stays
		// after the pointer moves off the button.
		this.Button_1.spriteName = "YellowAlphaSquare";
		this.Button_1.GetComponent<UIButton>().normalSprite = "YellowAlphaSquare";
		this.Button_1.GetComponent<UIButton>().hoverSprite = "YellowAlphaSquare";
		// The unlock flag is found by name through reflection, so GM must have a public field
		// named "Weapon_" + ID + "_Unlocked" of type bool. A missing name makes GetField return
		// null, and the GetValue call then throws.
		if ((bool)this.GM.GetType().GetField("Weapon_" + this.SelectedWeapon + "_Unlocked").GetValue(this.GM))
		{
			this.BuyEquipLabel.text = "Equip weapon";
		}
		else
		{
			this.BuyEquipLabel.text = "Buy weapon";
		}
		// This check comes last so that it overrides the owned/not-owned text for the weapon that
		// is already equipped.
		if (this.GM.PM.EquippedWeapon == this.SelectedWeapon)
		{
			this.BuyEquipLabel.text = "Equipped";
		}
	}

	/// <summary>
	/// Same as SelectWeapon_1 for slot 2, which is weapon 2, 6 or 10 depending on the tab.
	/// </summary>
	public void SelectWeapon_2()
	{
		this.GM.SM.PlayClick();
		if (this.SelectedTab == 1)
		{
			this.GM.WI.SetWeaponInformation(2, true);
			this.SelectedWeapon = 2;
		}
		if (this.SelectedTab == 2)
		{
			this.GM.WI.SetWeaponInformation(6, true);
			this.SelectedWeapon = 6;
		}
		if (this.SelectedTab == 3)
		{
			this.GM.WI.SetWeaponInformation(10, true);
			this.SelectedWeapon = 10;
		}
		this.ResetAllButtons();
		this.DamageLabel.text = (this.GM.PM.WeaponDamage * this.GM.PM.BulletsPerShot).ToString();
		this.ClipSizeLabel.text = this.GM.PM.WeaponClipSize.ToString();
		this.AccuracyLabel.text = this.GM.PM.WeaponAccuracy.ToString();
		this.Button_2.spriteName = "YellowAlphaSquare";
		this.Button_2.GetComponent<UIButton>().normalSprite = "YellowAlphaSquare";
		this.Button_2.GetComponent<UIButton>().hoverSprite = "YellowAlphaSquare";
		if ((bool)this.GM.GetType().GetField("Weapon_" + this.SelectedWeapon + "_Unlocked").GetValue(this.GM))
		{
			this.BuyEquipLabel.text = "Equip weapon";
		}
		else
		{
			this.BuyEquipLabel.text = "Buy weapon";
		}
		if (this.GM.PM.EquippedWeapon == this.SelectedWeapon)
		{
			this.BuyEquipLabel.text = "Equipped";
		}
	}

	/// <summary>
	/// Same as SelectWeapon_1 for slot 3, which is weapon 3, 7 or 11 depending on the tab.
	/// </summary>
	public void SelectWeapon_3()
	{
		this.GM.SM.PlayClick();
		if (this.SelectedTab == 1)
		{
			this.GM.WI.SetWeaponInformation(3, true);
			this.SelectedWeapon = 3;
		}
		if (this.SelectedTab == 2)
		{
			this.GM.WI.SetWeaponInformation(7, true);
			this.SelectedWeapon = 7;
		}
		if (this.SelectedTab == 3)
		{
			this.GM.WI.SetWeaponInformation(11, true);
			this.SelectedWeapon = 11;
		}
		this.ResetAllButtons();
		this.DamageLabel.text = (this.GM.PM.WeaponDamage * this.GM.PM.BulletsPerShot).ToString();
		this.ClipSizeLabel.text = this.GM.PM.WeaponClipSize.ToString();
		this.AccuracyLabel.text = this.GM.PM.WeaponAccuracy.ToString();
		this.Button_3.spriteName = "YellowAlphaSquare";
		this.Button_3.GetComponent<UIButton>().normalSprite = "YellowAlphaSquare";
		this.Button_3.GetComponent<UIButton>().hoverSprite = "YellowAlphaSquare";
		if ((bool)this.GM.GetType().GetField("Weapon_" + this.SelectedWeapon + "_Unlocked").GetValue(this.GM))
		{
			this.BuyEquipLabel.text = "Equip weapon";
		}
		else
		{
			this.BuyEquipLabel.text = "Buy weapon";
		}
		if (this.GM.PM.EquippedWeapon == this.SelectedWeapon)
		{
			this.BuyEquipLabel.text = "Equipped";
		}
	}

	/// <summary>
	/// Same as SelectWeapon_1 for slot 4, which is weapon 4, 8 or 12 and is bought with gold bars.
	/// </summary>
	public void SelectWeapon_4()
	{
		this.GM.SM.PlayClick();
		if (this.SelectedTab == 1)
		{
			this.GM.WI.SetWeaponInformation(4, true);
			this.SelectedWeapon = 4;
		}
		if (this.SelectedTab == 2)
		{
			this.GM.WI.SetWeaponInformation(8, true);
			this.SelectedWeapon = 8;
		}
		if (this.SelectedTab == 3)
		{
			this.GM.WI.SetWeaponInformation(12, true);
			this.SelectedWeapon = 12;
		}
		this.ResetAllButtons();
		this.DamageLabel.text = (this.GM.PM.WeaponDamage * this.GM.PM.BulletsPerShot).ToString();
		this.ClipSizeLabel.text = this.GM.PM.WeaponClipSize.ToString();
		this.AccuracyLabel.text = this.GM.PM.WeaponAccuracy.ToString();
		this.Button_4.spriteName = "YellowAlphaSquare";
		this.Button_4.GetComponent<UIButton>().normalSprite = "YellowAlphaSquare";
		this.Button_4.GetComponent<UIButton>().hoverSprite = "YellowAlphaSquare";
		if ((bool)this.GM.GetType().GetField("Weapon_" + this.SelectedWeapon + "_Unlocked").GetValue(this.GM))
		{
			this.BuyEquipLabel.text = "Equip weapon";
		}
		else
		{
			this.BuyEquipLabel.text = "Buy weapon";
		}
		if (this.GM.PM.EquippedWeapon == this.SelectedWeapon)
		{
			this.BuyEquipLabel.text = "Equipped";
		}
	}

	/// <summary>
	/// Sets the unlock flag on GM for IDs 2–12 and sends one analytics event with that weapon's
	/// name. ID 1 and any other value change no flag; the method only saves in that case.
	/// </summary>
	public void UnlockWeapon(int ID)
	{
		if (ID == 2)
		{
			this.GM.Weapon_2_Unlocked = true;
			Analytics.gua.sendEventHit("WeaponShop", "Bought Weapon", "Pistol", 0);
		}
		if (ID == 3)
		{
			this.GM.Weapon_3_Unlocked = true;
			Analytics.gua.sendEventHit("WeaponShop", "Bought Weapon", "Magnum", 0);
		}
		if (ID == 4)
		{
			this.GM.Weapon_4_Unlocked = true;
			Analytics.gua.sendEventHit("WeaponShop", "Bought Weapon", "Golden magnum", 0);
		}
		if (ID == 5)
		{
			this.GM.Weapon_5_Unlocked = true;
			Analytics.gua.sendEventHit("WeaponShop", "Bought Weapon", "M1 Carbine", 0);
		}
		if (ID == 6)
		{
			this.GM.Weapon_6_Unlocked = true;
			Analytics.gua.sendEventHit("WeaponShop", "Bought Weapon", "TommyGun1", 0);
		}
		if (ID == 7)
		{
			this.GM.Weapon_7_Unlocked = true;
			Analytics.gua.sendEventHit("WeaponShop", "Bought Weapon", "TommyGun2", 0);
		}
		if (ID == 8)
		{
			this.GM.Weapon_8_Unlocked = true;
			Analytics.gua.sendEventHit("WeaponShop", "Bought Weapon", "Golden TommyGun", 0);
		}
		if (ID == 9)
		{
			this.GM.Weapon_9_Unlocked = true;
			Analytics.gua.sendEventHit("WeaponShop", "Bought Weapon", "Shotgun1", 0);
		}
		if (ID == 10)
		{
			this.GM.Weapon_10_Unlocked = true;
			Analytics.gua.sendEventHit("WeaponShop", "Bought Weapon", "Shotgun2", 0);
		}
		if (ID == 11)
		{
			this.GM.Weapon_11_Unlocked = true;
			Analytics.gua.sendEventHit("WeaponShop", "Bought Weapon", "SawOffShotgun1", 0);
		}
		if (ID == 12)
		{
			this.GM.Weapon_12_Unlocked = true;
			Analytics.gua.sendEventHit("WeaponShop", "Bought Weapon", "SawOffShotgun2", 0);
		}
		// Saves even when no flag was set; BuyEquipWeapon saves again after this returns.
		this.GM.SAVE.SaveGame(false);
	}

	/// <summary>
	/// Default prices and bundle sizes. Being public, they can be changed on the component in the
	/// editor, and SelectTab_4 shows whatever values are set there.
	/// </summary>
	public int PistolAmmoPrice = 10;

	public int RifleAmmoPrice = 20;

	public int ShotgunAmmoPrice = 30;

	public int PistolAmmoAmmount = 10;

	public int RifleAmmoAmmount = 20;

	public int ShotgunAmmoAmmount = 30;

	/// <summary>
	/// Price of one armor purchase, which always fills armor to 100 no matter how much is missing.
	/// </summary>
	public int BodyArmorPrice = 10;
}
