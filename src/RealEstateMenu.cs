/*
 * Runs a timed production screen for three venues (supermarket, restaurant and bar). Each venue
 * has up to six slots that turn a chosen product into money after a fixed wait. One set of six
 * item buttons and six slot widgets is shared by all venues: SelectTab_1, SelectTab_2 and
 * SelectTab_3 reload the chosen venue's state from PlayerPrefs and repaint those widgets, and
 * Start opens the supermarket tab. Clicking an item either unlocks it for gold bars or, through
 * SetItem, places it in the first free slot with a completion time in DateTime ticks. Update
 * counts down the on-screen slot timers every frame and calls CheckAllItems every eleventh frame,
 * which pays the reward for any slot whose completion time has passed and clears that slot. Many
 * per-item and per-slot values are fetched by reflection from field names built as strings, so the
 * naming pattern of the public fields is part of how the code works.
 */
using System;
using UnityEngine;

public class RealEstateMenu : MonoBehaviour
{
	/// <summary>
	/// Reference used for GM.Money, GM.GoldBars, GM.SAVE, GM.POPM, GM.SM, GM.RealEstateDoneMenu and
	/// GM.UpdateMoneyLabel. It must be assigned before Start, because Start calls SelectTab_1,
	/// which calls into it at once.
	/// </summary>
	public GameManager GM;
	
	/// <summary>
	/// Venue shown by the shared widgets: 1 supermarket, 2 restaurant, 3 bar, as the Debug.Log
	/// calls in the SelectTab methods name them. SetItem, Click_Slot_n and BuySlot act only on the
	/// venue held here. In this class it is set only by the SelectTab methods.
	/// </summary>
	public int SelectedTab = 1;
	
	/// <summary>
	/// Money paid per finished product. CheckAllItems reads these by reflection under the name
	/// SuperMarket_Item_&lt;id&gt;_Reward, and SelectTab_1 prints them on the profit labels. A
	/// rename makes Type.GetField return null, and the following GetValue call then throws.
	/// </summary>
	public int SuperMarket_Item_1_Reward;
	public int SuperMarket_Item_2_Reward;
	public int SuperMarket_Item_3_Reward;
	public int SuperMarket_Item_4_Reward;
	public int SuperMarket_Item_5_Reward;
	public int SuperMarket_Item_6_Reward;
	
	/// <summary>
	/// Restaurant rewards, looked up the same way as Restaurant_Item_&lt;id&gt;_Reward.
	/// </summary>
	public int Restaurant_Item_1_Reward;
	public int Restaurant_Item_2_Reward;
	public int Restaurant_Item_3_Reward;
	public int Restaurant_Item_4_Reward;
	public int Restaurant_Item_5_Reward;
	public int Restaurant_Item_6_Reward;
	
	/// <summary>
	/// Bar rewards, looked up as Bar_Item_&lt;id&gt;_Reward.
	/// </summary>
	public int Bar_Item_1_Reward;
	public int Bar_Item_2_Reward;
	public int Bar_Item_3_Reward;
	public int Bar_Item_4_Reward;
	public int Bar_Item_5_Reward;
	public int Bar_Item_6_Reward;
	
	/// <summary>
	/// The six item-button pictures, shared by all three venues; each SelectTab method assigns its
	/// own venue's textures to them.
	/// </summary>
	public UITexture Item_1;
	public UITexture Item_2;
	public UITexture Item_3;
	public UITexture Item_4;
	public UITexture Item_5;
	public UITexture Item_6;
	
	/// <summary>
	/// Gold-bar price labels under the item buttons. They are emptied while the item is unlocked.
	/// </summary>
	public UILabel Item_1_Price;
	public UILabel Item_2_Price;
	public UILabel Item_3_Price;
	public UILabel Item_4_Price;
	public UILabel Item_5_Price;
	public UILabel Item_6_Price;
	
	/// <summary>
	/// Item button roots. SelectTab finds the children Item_&lt;n&gt;_NameLabel,
	/// Item_&lt;n&gt;_TimeLabel and Item_&lt;n&gt;_ProfitLabel under these by name, so those child
	/// names must keep that form.
	/// </summary>
	public GameObject Button_Item_1;
	public GameObject Button_Item_2;
	public GameObject Button_Item_3;
	public GameObject Button_Item_4;
	public GameObject Button_Item_5;
	public GameObject Button_Item_6;
	
	/// <summary>
	/// Lock overlays on the item buttons, shown while the displayed venue's item is locked.
	/// </summary>
	public GameObject Item_1_Lock;
	public GameObject Item_2_Lock;
	public GameObject Item_3_Lock;
	public GameObject Item_4_Lock;
	public GameObject Item_5_Lock;
	public GameObject Item_6_Lock;
	
	/// <summary>
	/// Buy-slot button. SetSlotPositions puts it one step right of the last owned slot and hides it
	/// once six slots are owned.
	/// </summary>
	public GameObject AddSlot;
	
	/// <summary>
	/// Picture for a slot that holds no product.
	/// </summary>
	public Texture2D Empty;
	
	/// <summary>
	/// Product pictures per venue. The SelectTab methods fetch them by reflection as
	/// SuperMarket_Item_&lt;id&gt;: the same stem as the _Reward, _Price and _Unlocked fields, but
	/// with nothing after the number.
	/// </summary>
	public Texture2D SuperMarket_Item_1;
	public Texture2D SuperMarket_Item_2;
	public Texture2D SuperMarket_Item_3;
	public Texture2D SuperMarket_Item_4;
	public Texture2D SuperMarket_Item_5;
	public Texture2D SuperMarket_Item_6;
	
	public Texture2D Restaurant_Item_1;
	public Texture2D Restaurant_Item_2;
	public Texture2D Restaurant_Item_3;
	public Texture2D Restaurant_Item_4;
	public Texture2D Restaurant_Item_5;
	public Texture2D Restaurant_Item_6;
	
	public Texture2D Bar_Item_1;
	public Texture2D Bar_Item_2;
	public Texture2D Bar_Item_3;
	public Texture2D Bar_Item_4;
	public Texture2D Bar_Item_5;
	public Texture2D Bar_Item_6;
	
	/// <summary>
	/// Pictures of the six production slots, shared by all venues and repainted by each SelectTab
	/// method.
	/// </summary>
	public UITexture Slot_1;
	public UITexture Slot_2;
	public UITexture Slot_3;
	public UITexture Slot_4;
	public UITexture Slot_5;
	public UITexture Slot_6;
	
	/// <summary>
	/// Slot roots that SetSlotPositions moves along x and deactivates beyond the owned slot count.
	/// </summary>
	public GameObject GO_Slot_1;
	public GameObject GO_Slot_2;
	public GameObject GO_Slot_3;
	public GameObject GO_Slot_4;
	public GameObject GO_Slot_5;
	public GameObject GO_Slot_6;
	
	/// <summary>
	/// Slot lock overlays. Slot k's overlay is hidden when the displayed venue owns at least k
	/// slots.
	/// </summary>
	public GameObject Slot_1_Lock;
	public GameObject Slot_2_Lock;
	public GameObject Slot_3_Lock;
	public GameObject Slot_4_Lock;
	public GameObject Slot_5_Lock;
	public GameObject Slot_6_Lock;
	
	/// <summary>
	/// Gold-bar icons beside locked items' prices, shown and hidden together with Item_n_Lock.
	/// </summary>
	public GameObject Item_1_GoldBar;
	public GameObject Item_2_GoldBar;
	public GameObject Item_3_GoldBar;
	public GameObject Item_4_GoldBar;
	public GameObject Item_5_GoldBar;
	public GameObject Item_6_GoldBar;
	
	/// <summary>
	/// Unlock state of each product. Item 1 of each venue starts true, and no key for it is ever
	/// read from or written to PlayerPrefs. Items 2 to 6 are reloaded by the SelectTab methods from
	/// keys such as SuperMarket_Item_2_Unlocked (1 means unlocked) and set by SetItem when bought.
	/// </summary>
	public bool SuperMarket_Item_1_Unlocked = true;
	public bool SuperMarket_Item_2_Unlocked = false;
	public bool SuperMarket_Item_3_Unlocked = false;
	public bool SuperMarket_Item_4_Unlocked = false;
	public bool SuperMarket_Item_5_Unlocked = false;
	public bool SuperMarket_Item_6_Unlocked = false;
	
	public bool Restaurant_Item_1_Unlocked = true;
	public bool Restaurant_Item_2_Unlocked = false;
	public bool Restaurant_Item_3_Unlocked = false;
	public bool Restaurant_Item_4_Unlocked = false;
	public bool Restaurant_Item_5_Unlocked = false;
	public bool Restaurant_Item_6_Unlocked = false;
	
	public bool Bar_Item_1_Unlocked = true;
	public bool Bar_Item_2_Unlocked = false;
	public bool Bar_Item_3_Unlocked = false;
	public bool Bar_Item_4_Unlocked = false;
	public bool Bar_Item_5_Unlocked = false;
	public bool Bar_Item_6_Unlocked = false;
	
	/// <summary>
	/// Countdown labels under the six slots, rewritten every frame by Update.
	/// </summary>
	public UILabel Slot_1_Timer;
	public UILabel Slot_2_Timer;
	public UILabel Slot_3_Timer;
	public UILabel Slot_4_Timer;
	public UILabel Slot_5_Timer;
	public UILabel Slot_6_Timer;
	
	/// <summary>
	/// Seconds left on each displayed slot, belonging to whichever venue is on screen. The
	/// SelectTab methods set them from the stored completion ticks, Update lowers them and pins
	/// them at 0, and Click_Slot_n sets them to 0.
	/// </summary>
	public float Slot_1_TimerFloat;
	public float Slot_2_TimerFloat;
	public float Slot_3_TimerFloat;
	public float Slot_4_TimerFloat;
	public float Slot_5_TimerFloat;
	public float Slot_6_TimerFloat;
	
	/// <summary>
	/// Gold-bar cost of the next slot. It is only rewritten while the displayed venue owns fewer
	/// than six slots.
	/// </summary>
	public UILabel SlotPrice;
	
	/// <summary>
	/// Gold bars needed to unlock each supermarket product; item 1 has no initializer (0) and
	/// starts unlocked. SelectTab_1 shows these prices as string literals equal to these
	/// initializers, so a price change has to be made in both places for the label to match what
	/// SetItem charges.
	/// </summary>
	public int SuperMarket_Item_1_Price;
	public int SuperMarket_Item_2_Price = 2;
	public int SuperMarket_Item_3_Price = 4;
	public int SuperMarket_Item_4_Price = 6;
	public int SuperMarket_Item_5_Price = 8;
	public int SuperMarket_Item_6_Price = 10;
	
	/// <summary>
	/// Restaurant unlock prices; SelectTab_2 shows them as the literals 4, 8, 12, 16 and 20.
	/// </summary>
	public int Restaurant_Item_1_Price;
	public int Restaurant_Item_2_Price = 4;
	public int Restaurant_Item_3_Price = 8;
	public int Restaurant_Item_4_Price = 12;
	public int Restaurant_Item_5_Price = 16;
	public int Restaurant_Item_6_Price = 20;
	
	/// <summary>
	/// Bar unlock prices; SelectTab_3 shows them as the literals 6, 12, 16, 24 and 30.
	/// </summary>
	public int Bar_Item_1_Price;
	public int Bar_Item_2_Price = 6;
	public int Bar_Item_3_Price = 12;
	public int Bar_Item_4_Price = 16;
	public int Bar_Item_5_Price = 24;
	public int Bar_Item_6_Price = 30;
	
	/// <summary>
	/// Gold-bar cost of buying supermarket slot n. BuySlot always asks for slot (owned + 1), so the
	/// slot 1 entry is never charged. Example: with 3 slots owned, the fourth costs
	/// SuperMarket_Slot_4_Price = 6.
	/// </summary>
	public int SuperMarket_Slot_1_Price;
	public int SuperMarket_Slot_2_Price = 2;
	public int SuperMarket_Slot_3_Price = 4;
	public int SuperMarket_Slot_4_Price = 6;
	public int SuperMarket_Slot_5_Price = 8;
	public int SuperMarket_Slot_6_Price = 10;
	
	/// <summary>
	/// Restaurant slot prices, read by name in BuySlot and SelectTab_2.
	/// </summary>
	public int Restaurant_Slot_1_Price;
	public int Restaurant_Slot_2_Price = 4;
	public int Restaurant_Slot_3_Price = 8;
	public int Restaurant_Slot_4_Price = 12;
	public int Restaurant_Slot_5_Price = 16;
	public int Restaurant_Slot_6_Price = 20;
	
	/// <summary>
	/// Bar slot prices, read by name in BuySlot and SelectTab_3.
	/// </summary>
	public int Bar_Slot_1_Price;
	public int Bar_Slot_2_Price = 6;
	public int Bar_Slot_3_Price = 12;
	public int Bar_Slot_4_Price = 16;
	public int Bar_Slot_5_Price = 24;
	public int Bar_Slot_6_Price = 30;
	
	/// <summary>
	/// Slots owned per venue, between 1 and 6. The SelectTab methods reload them from PlayerPrefs
	/// keys of the same name with a default of 1, and BuySlot raises them by one.
	/// </summary>
	public int SuperMarketSlotAmmount = 1;
	public int RestaurantSlotAmmount = 1;
	public int BarSlotAmmount = 1;
	
	/// <summary>
	/// Product id (1 to 6) in each slot, or 0 for an empty slot. These mirror PlayerPrefs keys of
	/// the same name, and a venue's fields are refilled from there only when that venue's SelectTab
	/// method runs.
	/// </summary>
	public int SuperMarket_Slot_1_Item;
	public int SuperMarket_Slot_2_Item;
	public int SuperMarket_Slot_3_Item;
	public int SuperMarket_Slot_4_Item;
	public int SuperMarket_Slot_5_Item;
	public int SuperMarket_Slot_6_Item;
	
	public int Restaurant_Slot_1_Item;
	public int Restaurant_Slot_2_Item;
	public int Restaurant_Slot_3_Item;
	public int Restaurant_Slot_4_Item;
	public int Restaurant_Slot_5_Item;
	public int Restaurant_Slot_6_Item;
	
	public int Bar_Slot_1_Item;
	public int Bar_Slot_2_Item;
	public int Bar_Slot_3_Item;
	public int Bar_Slot_4_Item;
	public int Bar_Slot_5_Item;
	public int Bar_Slot_6_Item;
	
	/// <summary>
	/// Completion moment of each slot, in DateTime.Now ticks (100-nanosecond units). PlayerPrefs
	/// stores no 64-bit integers, so the value is written as a decimal string and parsed back with
	/// Convert.ToInt64; "0" marks an empty slot.
	/// </summary>
	public long SuperMarket_Slot_1_Completion;
	public long SuperMarket_Slot_2_Completion;
	public long SuperMarket_Slot_3_Completion;
	public long SuperMarket_Slot_4_Completion;
	public long SuperMarket_Slot_5_Completion;
	public long SuperMarket_Slot_6_Completion;
	
	public long Restaurant_Slot_1_Completion;
	public long Restaurant_Slot_2_Completion;
	public long Restaurant_Slot_3_Completion;
	public long Restaurant_Slot_4_Completion;
	public long Restaurant_Slot_5_Completion;
	public long Restaurant_Slot_6_Completion;
	
	public long Bar_Slot_1_Completion;
	public long Bar_Slot_2_Completion;
	public long Bar_Slot_3_Completion;
	public long Bar_Slot_4_Completion;
	public long Bar_Slot_5_Completion;
	public long Bar_Slot_6_Completion;
	
	void Start ()
	{
		// Opens the supermarket tab first, which also loads its slots, unlocks and layout from
		// PlayerPrefs.
		SelectTab_1();
	}
	
	/// <summary>
	/// Each frame, lowers the six slot countdowns and writes them to the labels. Every eleventh
	/// frame it also settles finished slots.
	/// </summary>
	void Update ()
	{
		// A countdown above 0 loses the frame's elapsed time (Time.deltaTime). At or below 0 it is
		// pinned to 0, which also turns the negative values SelectTab computes for overdue slots
		// into 0 before any label shows them.
		if(Slot_1_TimerFloat > 0)
		{
			Slot_1_TimerFloat -= Time.deltaTime;
		}
		else
		{
			Slot_1_TimerFloat = 0;
		}
		// Slots 2 to 6 get the same countdown treatment.
		if(Slot_2_TimerFloat > 0)
		{
			Slot_2_TimerFloat -= Time.deltaTime;
		}
		else
		{
			Slot_2_TimerFloat = 0;
		}
		if(Slot_3_TimerFloat > 0)
		{
			Slot_3_TimerFloat -= Time.deltaTime;
		}
		else
		{
			Slot_3_TimerFloat = 0;
		}
		if(Slot_4_TimerFloat > 0)
		{
			Slot_4_TimerFloat -= Time.deltaTime;
		}
		else
		{
			Slot_4_TimerFloat = 0;
		}
		if(Slot_5_TimerFloat > 0)
		{
			Slot_5_TimerFloat -= Time.deltaTime;
		}
		else
		{
			Slot_5_TimerFloat = 0;
		}
		if(Slot_6_TimerFloat > 0)
		{
			Slot_6_TimerFloat -= Time.deltaTime;
		}
		else
		{
			Slot_6_TimerFloat = 0;
		}
		
		// ReturnTime rounds up to whole seconds, so a slot with 0.2 s left still reads 00:00:01.
		Slot_1_Timer.text = ReturnTime(Slot_1_TimerFloat);
		Slot_2_Timer.text = ReturnTime(Slot_2_TimerFloat);
		Slot_3_Timer.text = ReturnTime(Slot_3_TimerFloat);
		Slot_4_Timer.text = ReturnTime(Slot_4_TimerFloat);
		Slot_5_Timer.text = ReturnTime(Slot_5_TimerFloat);
		Slot_6_Timer.text = ReturnTime(Slot_6_TimerFloat);
		
		// After a reset the counter runs 1, 2 … 11. At 11 it goes back to 0 and CheckAllItems
		// runs, so the slots are checked once every 11 frames rather than every frame.
		CheckItemsFrameSkip++;
		if(CheckItemsFrameSkip > 10)
		{
			CheckItemsFrameSkip = 0;
			CheckAllItems();
		}
	}
	
	/// <summary>
	/// Frame counter for the throttle in Update. It is private and not saved.
	/// </summary>
	int CheckItemsFrameSkip;
	/// <summary>
	/// Pays out every slot of all three venues whose product is done. A slot counts as done when it
	/// holds an item and DateTime.Now.Ticks is past its completion value. It compares against the
	/// wall clock, not Slot_n_TimerFloat, so time spent with the app closed still counts once the
	/// values are loaded. The Item and Completion fields it reads are filled from PlayerPrefs only
	/// by the SelectTab methods, so a venue's slots are seen here once its tab has been selected.
	/// </summary>
	public void CheckAllItems()
	{
		if(SuperMarket_Slot_1_Item != 0)
		{
			// Example: an item placed at tick T with 600,000,000 ticks to go is paid on the first
			// check after T + 600,000,000, about 60 seconds later.
			if(DateTime.Now.Ticks > SuperMarket_Slot_1_Completion)
			{
				GM.SM.PlayMissionFinish();
				// The field name is built from the slot's item; for example, item 3 gives
				// SuperMarket_Item_3_Reward. The cast to int matches that field's type.
				GM.Money += (int)GetType().GetField("SuperMarket_Item_"+ SuperMarket_Slot_1_Item +"_Reward").GetValue(this);
				// The stored item is cleared before saving, so a later reload by SelectTab cannot
				// see this slot as busy and pay it again.
				PlayerPrefs.SetString("SuperMarket_Slot_1_Completion", "0");
				PlayerPrefs.SetInt("SuperMarket_Slot_1_Item", 0);
				// Zeroing the field keeps the next check, 11 frames later, from paying this slot a
				// second time.
				SuperMarket_Slot_1_Item = 0;
				
				// The save runs once per finished slot, so several slots finishing in one pass
				// save several times.
				GM.SAVE.SaveGame(false);
				
				// The panel is activated for each finished slot; several in one pass just set it
				// active again.
				GM.RealEstateDoneMenu.SetActive(true);
			}
		}
		if(SuperMarket_Slot_2_Item != 0)
		{
			if(DateTime.Now.Ticks > SuperMarket_Slot_2_Completion)
			{
				GM.SM.PlayMissionFinish();
				GM.Money += (int)GetType().GetField("SuperMarket_Item_"+ SuperMarket_Slot_2_Item +"_Reward").GetValue(this);
				PlayerPrefs.SetString("SuperMarket_Slot_2_Completion", "0");
				PlayerPrefs.SetInt("SuperMarket_Slot_2_Item", 0);
				SuperMarket_Slot_2_Item = 0;
				
				GM.SAVE.SaveGame(false);
				
				GM.RealEstateDoneMenu.SetActive(true);
			}
		}
		if(SuperMarket_Slot_3_Item != 0)
		{
			if(DateTime.Now.Ticks > SuperMarket_Slot_3_Completion)
			{
				GM.SM.PlayMissionFinish();
				GM.Money += (int)GetType().GetField("SuperMarket_Item_"+ SuperMarket_Slot_3_Item +"_Reward").GetValue(this);
				PlayerPrefs.SetString("SuperMarket_Slot_3_Completion", "0");
				PlayerPrefs.SetInt("SuperMarket_Slot_3_Item", 0);
				SuperMarket_Slot_3_Item = 0;
				
				GM.SAVE.SaveGame(false);
				
				GM.RealEstateDoneMenu.SetActive(true);
			}
		}
		if(SuperMarket_Slot_4_Item != 0)
		{
			if(DateTime.Now.Ticks > SuperMarket_Slot_4_Completion)
			{
				GM.SM.PlayMissionFinish();
				GM.Money += (int)GetType().GetField("SuperMarket_Item_"+ SuperMarket_Slot_4_Item +"_Reward").GetValue(this);
				PlayerPrefs.SetString("SuperMarket_Slot_4_Completion", "0");
				PlayerPrefs.SetInt("SuperMarket_Slot_4_Item", 0);
				SuperMarket_Slot_4_Item = 0;
				
				GM.SAVE.SaveGame(false);
				
				GM.RealEstateDoneMenu.SetActive(true);
			}
		}
		if(SuperMarket_Slot_5_Item != 0)
		{
			if(DateTime.Now.Ticks > SuperMarket_Slot_5_Completion)
			{
				GM.SM.PlayMissionFinish();
				GM.Money += (int)GetType().GetField("SuperMarket_Item_"+ SuperMarket_Slot_5_Item +"_Reward").GetValue(this);
				PlayerPrefs.SetString("SuperMarket_Slot_5_Completion", "0");
				PlayerPrefs.SetInt("SuperMarket_Slot_5_Item", 0);
				SuperMarket_Slot_5_Item = 0;
				
				GM.SAVE.SaveGame(false);
				
				GM.RealEstateDoneMenu.SetActive(true);
			}
		}
		if(SuperMarket_Slot_6_Item != 0)
		{
			if(DateTime.Now.Ticks > SuperMarket_Slot_6_Completion)
			{
				GM.SM.PlayMissionFinish();
				GM.Money += (int)GetType().GetField("SuperMarket_Item_"+ SuperMarket_Slot_6_Item +"_Reward").GetValue(this);
				PlayerPrefs.SetString("SuperMarket_Slot_6_Completion", "0");
				PlayerPrefs.SetInt("SuperMarket_Slot_6_Item", 0);
				SuperMarket_Slot_6_Item = 0;
				
				GM.SAVE.SaveGame(false);
				
				GM.RealEstateDoneMenu.SetActive(true);
			}
		}
		
		// Restaurant slots go through the same steps with the Restaurant_ fields and keys.
		if(Restaurant_Slot_1_Item != 0)
		{
			if(DateTime.Now.Ticks > Restaurant_Slot_1_Completion)
			{
				GM.SM.PlayMissionFinish();
				GM.Money += (int)GetType().GetField("Restaurant_Item_"+ Restaurant_Slot_1_Item +"_Reward").GetValue(this);
				PlayerPrefs.SetString("Restaurant_Slot_1_Completion", "0");
				PlayerPrefs.SetInt("Restaurant_Slot_1_Item", 0);
				Restaurant_Slot_1_Item = 0;
				
				GM.SAVE.SaveGame(false);
				
				GM.RealEstateDoneMenu.SetActive(true);
			}
		}
		if(Restaurant_Slot_2_Item != 0)
		{
			if(DateTime.Now.Ticks > Restaurant_Slot_2_Completion)
			{
				GM.SM.PlayMissionFinish();
				GM.Money += (int)GetType().GetField("Restaurant_Item_"+ Restaurant_Slot_2_Item +"_Reward").GetValue(this);
				PlayerPrefs.SetString("Restaurant_Slot_2_Completion", "0");
				PlayerPrefs.SetInt("Restaurant_Slot_2_Item", 0);
				Restaurant_Slot_2_Item = 0;
				
				GM.SAVE.SaveGame(false);
				
				GM.RealEstateDoneMenu.SetActive(true);
			}
		}
		if(Restaurant_Slot_3_Item != 0)
		{
			if(DateTime.Now.Ticks > Restaurant_Slot_3_Completion)
			{
				GM.SM.PlayMissionFinish();
				GM.Money += (int)GetType().GetField("Restaurant_Item_"+ Restaurant_Slot_3_Item +"_Reward").GetValue(this);
				PlayerPrefs.SetString("Restaurant_Slot_3_Completion", "0");
				PlayerPrefs.SetInt("Restaurant_Slot_3_Item", 0);
				Restaurant_Slot_3_Item = 0;
				
				GM.SAVE.SaveGame(false);
				
				GM.RealEstateDoneMenu.SetActive(true);
			}
		}
		if(Restaurant_Slot_4_Item != 0)
		{
			if(DateTime.Now.Ticks > Restaurant_Slot_4_Completion)
			{
				GM.SM.PlayMissionFinish();
				GM.Money += (int)GetType().GetField("Restaurant_Item_"+ Restaurant_Slot_4_Item +"_Reward").GetValue(this);
				PlayerPrefs.SetString("Restaurant_Slot_4_Completion", "0");
				PlayerPrefs.SetInt("Restaurant_Slot_4_Item", 0);
				Restaurant_Slot_4_Item = 0;
				
				GM.SAVE.SaveGame(false);
				
				GM.RealEstateDoneMenu.SetActive(true);
			}
		}
		if(Restaurant_Slot_5_Item != 0)
		{
			if(DateTime.Now.Ticks > Restaurant_Slot_5_Completion)
			{
				GM.SM.PlayMissionFinish();
				GM.Money += (int)GetType().GetField("Restaurant_Item_"+ Restaurant_Slot_5_Item +"_Reward").GetValue(this);
				PlayerPrefs.SetString("Restaurant_Slot_5_Completion", "0");
				PlayerPrefs.SetInt("Restaurant_Slot_5_Item", 0);
				Restaurant_Slot_5_Item = 0;
				
				GM.SAVE.SaveGame(false);
				
				GM.RealEstateDoneMenu.SetActive(true);
			}
		}
		if(Restaurant_Slot_6_Item != 0)
		{
			if(DateTime.Now.Ticks > Restaurant_Slot_6_Completion)
			{
				GM.SM.PlayMissionFinish();
				GM.Money += (int)GetType().GetField("Restaurant_Item_"+ Restaurant_Slot_6_Item +"_Reward").GetValue(this);
				PlayerPrefs.SetString("Restaurant_Slot_6_Completion", "0");
				PlayerPrefs.SetInt("Restaurant_Slot_6_Item", 0);
				Restaurant_Slot_6_Item = 0;
				
				GM.SAVE.SaveGame(false);
				
				GM.RealEstateDoneMenu.SetActive(true);
			}
		}
		
		// Bar slots likewise, with the Bar_ fields and keys.
		if(Bar_Slot_1_Item != 0)
		{
			if(DateTime.Now.Ticks > Bar_Slot_1_Completion)
			{
				GM.SM.PlayMissionFinish();
				GM.Money += (int)GetType().GetField("Bar_Item_"+ Bar_Slot_1_Item +"_Reward").GetValue(this);
				PlayerPrefs.SetString("Bar_Slot_1_Completion", "0");
				PlayerPrefs.SetInt("Bar_Slot_1_Item", 0);
				Bar_Slot_1_Item = 0;
				
				GM.SAVE.SaveGame(false);
				
				GM.RealEstateDoneMenu.SetActive(true);
			}
		}
		if(Bar_Slot_2_Item != 0)
		{
			if(DateTime.Now.Ticks > Bar_Slot_2_Completion)
			{
				GM.SM.PlayMissionFinish();
				GM.Money += (int)GetType().GetField("Bar_Item_"+ Bar_Slot_2_Item +"_Reward").GetValue(this);
				PlayerPrefs.SetString("Bar_Slot_2_Completion", "0");
				PlayerPrefs.SetInt("Bar_Slot_2_Item", 0);
				Bar_Slot_2_Item = 0;
				
				GM.SAVE.SaveGame(false);
				
				GM.RealEstateDoneMenu.SetActive(true);
			}
		}
		if(Bar_Slot_3_Item != 0)
		{
			if(DateTime.Now.Ticks > Bar_Slot_3_Completion)
			{
				GM.SM.PlayMissionFinish();
				GM.Money += (int)GetType().GetField("Bar_Item_"+ Bar_Slot_3_Item +"_Reward").GetValue(this);
				PlayerPrefs.SetString("Bar_Slot_3_Completion", "0");
				PlayerPrefs.SetInt("Bar_Slot_3_Item", 0);
				Bar_Slot_3_Item = 0;
				
				GM.SAVE.SaveGame(false);
				
				GM.RealEstateDoneMenu.SetActive(true);
			}
		}
		if(Bar_Slot_4_Item != 0)
		{
			if(DateTime.Now.Ticks > Bar_Slot_4_Completion)
			{
				GM.SM.PlayMissionFinish();
				GM.Money += (int)GetType().GetField("Bar_Item_"+ Bar_Slot_4_Item +"_Reward").GetValue(this);
				PlayerPrefs.SetString("Bar_Slot_4_Completion", "0");
				PlayerPrefs.SetInt("Bar_Slot_4_Item", 0);
				Bar_Slot_4_Item = 0;
				
				GM.SAVE.SaveGame(false);
				
				GM.RealEstateDoneMenu.SetActive(true);
			}
		}
		if(Bar_Slot_5_Item != 0)
		{
			if(DateTime.Now.Ticks > Bar_Slot_5_Completion)
			{
				GM.SM.PlayMissionFinish();
				GM.Money += (int)GetType().GetField("Bar_Item_"+ Bar_Slot_5_Item +"_Reward").GetValue(this);
				PlayerPrefs.SetString("Bar_Slot_5_Completion", "0");
				PlayerPrefs.SetInt("Bar_Slot_5_Item", 0);
				Bar_Slot_5_Item = 0;
				
				GM.SAVE.SaveGame(false);
				
				GM.RealEstateDoneMenu.SetActive(true);
			}
		}
		if(Bar_Slot_6_Item != 0)
		{
			if(DateTime.Now.Ticks > Bar_Slot_6_Completion)
			{
				GM.SM.PlayMissionFinish();
				GM.Money += (int)GetType().GetField("Bar_Item_"+ Bar_Slot_6_Item +"_Reward").GetValue(this);
				PlayerPrefs.SetString("Bar_Slot_6_Completion", "0");
				PlayerPrefs.SetInt("Bar_Slot_6_Item", 0);
				Bar_Slot_6_Item = 0;
				
				GM.SAVE.SaveGame(false);
				
				GM.RealEstateDoneMenu.SetActive(true);
			}
		}
		// Runs once after all eighteen slots are checked, whether or not anything was paid.
		GM.UpdateMoneyLabel();
	}
	
	/// <summary>
	/// Button handler for the first product; the pause after each handler's PlayClick is the
	/// production time passed to SetItem.
	/// </summary>
	public void Click_Item_1()
	{
		GM.SM.PlayClick();
		// 100,000,000 × 6 = 600,000,000 ticks. At 10,000,000 ticks per second that is 60 seconds,
		// matching the 1:00 time label.
		SetItem(1, 100000000 * 6);
	}
	public void Click_Item_2()
	{
		GM.SM.PlayClick();
		// 300,000,000 × 6 = 1,800,000,000 ticks = 180 s (3:00). This product still fits in an int,
		// whose maximum is 2,147,483,647, so no L suffix is needed.
		SetItem(2, 300000000 * 6);
	}
	public void Click_Item_3()
	{
		GM.SM.PlayClick();
		// 900,000,000L × 6 = 5,400,000,000 ticks = 540 s (9:00). The L makes the multiplication
		// long, because the result is beyond int's range.
		SetItem(3, 900000000L * 6);
	}
	public void Click_Item_4()
	{
		GM.SM.PlayClick();
		// 2,000,000,000L × 6 = 12,000,000,000 ticks = 1,200 s (20:00).
		SetItem(4, 2000000000L * 6);
	}
	public void Click_Item_5()
	{
		GM.SM.PlayClick();
		// 4,000,000,000L × 6 = 24,000,000,000 ticks = 2,400 s (40:00).
		SetItem(5, 4000000000L * 6);
	}
	public void Click_Item_6()
	{
		GM.SM.PlayClick();
		// 6,000,000,000L × 6 = 36,000,000,000 ticks = 3,600 s (60:00).
		SetItem(6, 6000000000L * 6);
	}
	
	/// <summary>
	/// Empties slot 1 of the displayed venue. The stored completion and item go to 0 in PlayerPrefs
	/// and in the field, the countdown stops, and the slot shows Empty. No reward is paid, and
	/// GM.SAVE.SaveGame is not called here.
	/// </summary>
	public void Click_Slot_1()
	{
		GM.SM.PlayClick();
		if(SelectedTab == 1)
		{
			PlayerPrefs.SetString("SuperMarket_Slot_1_Completion", "0");
			PlayerPrefs.SetInt("SuperMarket_Slot_1_Item", 0);
			SuperMarket_Slot_1_Item = 0;
			Slot_1_TimerFloat = 0;
		}
		if(SelectedTab == 2)
		{
			PlayerPrefs.SetString("Restaurant_Slot_1_Completion", "0");
			PlayerPrefs.SetInt("Restaurant_Slot_1_Item", 0);
			Restaurant_Slot_1_Item = 0;
			Slot_1_TimerFloat = 0;
		}
		if(SelectedTab == 3)
		{
			PlayerPrefs.SetString("Bar_Slot_1_Completion", "0");
			PlayerPrefs.SetInt("Bar_Slot_1_Item", 0);
			Bar_Slot_1_Item = 0;
			Slot_1_TimerFloat = 0;
		}
		// The picture is reset here because neither Update nor CheckAllItems changes slot
		// textures.
		Slot_1.mainTexture = Empty;
	}
	/// <summary>
	/// Click_Slot_2 to Click_Slot_6 repeat Click_Slot_1 with their own slot number in the keys,
	/// fields, timer and picture.
	/// </summary>
	public void Click_Slot_2()
	{
		GM.SM.PlayClick();
		if(SelectedTab == 1)
		{
			PlayerPrefs.SetString("SuperMarket_Slot_2_Completion", "0");
			PlayerPrefs.SetInt("SuperMarket_Slot_2_Item", 0);
			SuperMarket_Slot_2_Item = 0;
			Slot_2_TimerFloat = 0;
		}
		if(SelectedTab == 2)
		{
			PlayerPrefs.SetString("Restaurant_Slot_2_Completion", "0");
			PlayerPrefs.SetInt("Restaurant_Slot_2_Item", 0);
			Restaurant_Slot_2_Item = 0;
			Slot_2_TimerFloat = 0;
		}
		if(SelectedTab == 3)
		{
			PlayerPrefs.SetString("Bar_Slot_2_Completion", "0");
			PlayerPrefs.SetInt("Bar_Slot_2_Item", 0);
			Bar_Slot_2_Item = 0;
			Slot_2_TimerFloat = 0;
		}
		Slot_2.mainTexture = Empty;
	}
	public void Click_Slot_3()
	{
		GM.SM.PlayClick();
		if(SelectedTab == 1)
		{
			PlayerPrefs.SetString("SuperMarket_Slot_3_Completion", "0");
			PlayerPrefs.SetInt("SuperMarket_Slot_3_Item", 0);
			SuperMarket_Slot_3_Item = 0;
			Slot_3_TimerFloat = 0;
		}
		if(SelectedTab == 2)
		{
			PlayerPrefs.SetString("Restaurant_Slot_3_Completion", "0");
			PlayerPrefs.SetInt("Restaurant_Slot_3_Item", 0);
			Restaurant_Slot_3_Item = 0;
			Slot_3_TimerFloat = 0;
		}
		if(SelectedTab == 3)
		{
			PlayerPrefs.SetString("Bar_Slot_3_Completion", "0");
			PlayerPrefs.SetInt("Bar_Slot_3_Item", 0);
			Bar_Slot_3_Item = 0;
			Slot_3_TimerFloat = 0;
		}
		Slot_3.mainTexture = Empty;
	}
	public void Click_Slot_4()
	{
		GM.SM.PlayClick();
		if(SelectedTab == 1)
		{
			PlayerPrefs.SetString("SuperMarket_Slot_4_Completion", "0");
			PlayerPrefs.SetInt("SuperMarket_Slot_4_Item", 0);
			SuperMarket_Slot_4_Item = 0;
			Slot_4_TimerFloat = 0;
		}
		if(SelectedTab == 2)
		{
			PlayerPrefs.SetString("Restaurant_Slot_4_Completion", "0");
			PlayerPrefs.SetInt("Restaurant_Slot_4_Item", 0);
			Restaurant_Slot_4_Item = 0;
			Slot_4_TimerFloat = 0;
		}
		if(SelectedTab == 3)
		{
			PlayerPrefs.SetString("Bar_Slot_4_Completion", "0");
			PlayerPrefs.SetInt("Bar_Slot_4_Item", 0);
			Bar_Slot_4_Item = 0;
			Slot_4_TimerFloat = 0;
		}
		Slot_4.mainTexture = Empty;
	}
	public void Click_Slot_5()
	{
		GM.SM.PlayClick();
		if(SelectedTab == 1)
		{
			PlayerPrefs.SetString("SuperMarket_Slot_5_Completion", "0");
			PlayerPrefs.SetInt("SuperMarket_Slot_5_Item", 0);
			SuperMarket_Slot_5_Item = 0;
			Slot_5_TimerFloat = 0;
		}
		if(SelectedTab == 2)
		{
			PlayerPrefs.SetString("Restaurant_Slot_5_Completion", "0");
			PlayerPrefs.SetInt("Restaurant_Slot_5_Item", 0);
			Restaurant_Slot_5_Item = 0;
			Slot_5_TimerFloat = 0;
		}
		if(SelectedTab == 3)
		{
			PlayerPrefs.SetString("Bar_Slot_5_Completion", "0");
			PlayerPrefs.SetInt("Bar_Slot_5_Item", 0);
			Bar_Slot_5_Item = 0;
			Slot_5_TimerFloat = 0;
		}
		Slot_5.mainTexture = Empty;
	}
	public void Click_Slot_6()
	{
		GM.SM.PlayClick();
		if(SelectedTab == 1)
		{
			PlayerPrefs.SetString("SuperMarket_Slot_6_Completion", "0");
			PlayerPrefs.SetInt("SuperMarket_Slot_6_Item", 0);
			SuperMarket_Slot_6_Item = 0;
			Slot_6_TimerFloat = 0;
		}
		if(SelectedTab == 2)
		{
			PlayerPrefs.SetString("Restaurant_Slot_6_Completion", "0");
			PlayerPrefs.SetInt("Restaurant_Slot_6_Item", 0);
			Restaurant_Slot_6_Item = 0;
			Slot_6_TimerFloat = 0;
		}
		if(SelectedTab == 3)
		{
			PlayerPrefs.SetString("Bar_Slot_6_Completion", "0");
			PlayerPrefs.SetInt("Bar_Slot_6_Item", 0);
			Bar_Slot_6_Item = 0;
			Slot_6_TimerFloat = 0;
		}
		Slot_6.mainTexture = Empty;
	}
	
	/// <summary>
	/// Sells the next production slot of the displayed venue for gold bars. The price field is
	/// picked by name from the owned count plus one. When the bars suffice, they are deducted, the
	/// count is raised, stored and saved, and the tab is redrawn. At six owned slots the venue's
	/// branch is skipped and nothing happens; with too few bars a pop-up offers the shop.
	/// </summary>
	public void BuySlot()
	{
		if(SelectedTab == 1 && SuperMarketSlotAmmount < 6)
		{
			// Example: a supermarket with 2 slots reads SuperMarket_Slot_3_Price = 4. With 10 gold
			// bars the check passes, 6 remain after the deduction, and the count becomes 3.
			if(GM.GoldBars >= (int)GetType().GetField("SuperMarket_Slot_"+ (SuperMarketSlotAmmount + 1) +"_Price").GetValue(this))
			{
				Analytics.gua.sendEventHit("Real Estate", "Buy Slot", "Supermarket", 0);
				GM.SM.PlayBuyItem();
				GM.GoldBars -= (int)GetType().GetField("SuperMarket_Slot_"+ (SuperMarketSlotAmmount + 1) +"_Price").GetValue(this);
				SuperMarketSlotAmmount++;
				// Stored before SelectTab_1 runs, because SelectTab_1 re-reads
				// SuperMarketSlotAmmount from PlayerPrefs and would otherwise restore the old
				// count.
				PlayerPrefs.SetInt("SuperMarketSlotAmmount", SuperMarketSlotAmmount);
				GM.SAVE.SaveGame(false);
				// The redraw unlocks the new slot, lays it out through SetSlotPositions and shows
				// the next price. SelectedTab stays 1, so the restaurant and bar checks later in
				// this call do not match.
				SelectTab_1();
			}
			else
			{
				GM.SM.PlayClick();
				GM.POPM.NewPopMenu(2, false, 19, "You do not have enough gold bars.\nWould you like to go to the shop?", null, false, "No", "Yes");
			}
		}
		// Restaurant branch, the same flow keyed on RestaurantSlotAmmount and the
		// Restaurant_Slot_<n>_Price fields.
		if(SelectedTab == 2 && RestaurantSlotAmmount < 6)
		{
			if(GM.GoldBars >= (int)GetType().GetField("Restaurant_Slot_"+ (RestaurantSlotAmmount + 1) +"_Price").GetValue(this))
			{
				Analytics.gua.sendEventHit("Real Estate", "Buy Slot", "Restaurant", 0);
				GM.SM.PlayBuyItem();
				GM.GoldBars -= (int)GetType().GetField("Restaurant_Slot_"+ (RestaurantSlotAmmount + 1) +"_Price").GetValue(this);
				RestaurantSlotAmmount++;
				PlayerPrefs.SetInt("RestaurantSlotAmmount", RestaurantSlotAmmount);
				GM.SAVE.SaveGame(false);
				SelectTab_2();
			}
			else
			{
				GM.SM.PlayClick();
				GM.POPM.NewPopMenu(2, false, 19, "You do not have enough gold bars.\nWould you like to go to the shop?", null, false, "No", "Yes");
			}
		}
		// Bar branch, the same flow keyed on BarSlotAmmount and the Bar_Slot_<n>_Price fields.
		if(SelectedTab == 3 && BarSlotAmmount < 6)
		{
			if(GM.GoldBars >= (int)GetType().GetField("Bar_Slot_"+ (BarSlotAmmount + 1) +"_Price").GetValue(this))
			{
				Analytics.gua.sendEventHit("Real Estate", "Buy Slot", "Bar", 0);
				GM.SM.PlayBuyItem();
				GM.GoldBars -= (int)GetType().GetField("Bar_Slot_"+ (BarSlotAmmount + 1) +"_Price").GetValue(this);
				BarSlotAmmount++;
				PlayerPrefs.SetInt("BarSlotAmmount", BarSlotAmmount);
				GM.SAVE.SaveGame(false);
				SelectTab_3();
			}
			else
			{
				GM.SM.PlayClick();
				GM.POPM.NewPopMenu(2, false, 19, "You do not have enough gold bars.\nWould you like to go to the shop?", null, false, "No", "Yes");
			}
		}
	}
	
	/// <summary>
	/// Handles a click on product ItemID for the displayed venue. An unlocked product goes into the
	/// lowest-numbered empty slot the venue owns, with completion set to now plus TimeToComplete
	/// ticks; if every owned slot is busy, nothing happens. A locked product is instead bought with
	/// gold bars and unlocked, without starting production. Placing a product writes PlayerPrefs
	/// only, while buying one also calls GM.SAVE.SaveGame.
	/// </summary>
	public void SetItem(int ItemID, long TimeToComplete)
	{
		if(SelectedTab == 1)
		{
			// The flag is found by name; for example, ItemID 4 reads SuperMarket_Item_4_Unlocked.
			// Click_Item_1 to Click_Item_6 pass only 1 to 6, the ids for which such fields exist.
			if((bool)GetType().GetField("SuperMarket_Item_"+ ItemID +"_Unlocked").GetValue(this))
			{
				// Slot 1 is tried with no count check, since the count starts at 1 and only
				// BuySlot changes it, by raising it. Slot k also needs SuperMarketSlotAmmount >=
				// k, so slots not yet bought are never filled. Example: with 3 owned slots and
				// slots 1 and 2 busy, the item goes to slot 3; if slot 3 is busy as well, no
				// branch matches.
				if(SuperMarket_Slot_1_Item == 0)
				{
					SuperMarket_Slot_1_Item = ItemID;
					// Completion is stored as a tick string. For example, item 1 started at tick T
					// is due at T + 600,000,000.
					PlayerPrefs.SetString("SuperMarket_Slot_1_Completion", (DateTime.Now.Ticks + TimeToComplete).ToString());
					PlayerPrefs.SetInt("SuperMarket_Slot_1_Item", ItemID);
					// Called after the PlayerPrefs writes because SelectTab_1 reloads the slot
					// fields from PlayerPrefs. It then shows the item's picture and starts the
					// countdown from the stored completion.
					SelectTab_1();
				}
				else if(SuperMarketSlotAmmount >= 2 && SuperMarket_Slot_2_Item == 0)
				{
					SuperMarket_Slot_2_Item = ItemID;
					PlayerPrefs.SetString("SuperMarket_Slot_2_Completion", (DateTime.Now.Ticks + TimeToComplete).ToString());
					PlayerPrefs.SetInt("SuperMarket_Slot_2_Item", ItemID);
					SelectTab_1();
				}
				else if(SuperMarketSlotAmmount >= 3 && SuperMarket_Slot_3_Item == 0)
				{
					SuperMarket_Slot_3_Item = ItemID;
					PlayerPrefs.SetString("SuperMarket_Slot_3_Completion", (DateTime.Now.Ticks + TimeToComplete).ToString());
					PlayerPrefs.SetInt("SuperMarket_Slot_3_Item", ItemID);
					SelectTab_1();
				}
				else if(SuperMarketSlotAmmount >= 4 && SuperMarket_Slot_4_Item == 0)
				{
					SuperMarket_Slot_4_Item = ItemID;
					PlayerPrefs.SetString("SuperMarket_Slot_4_Completion", (DateTime.Now.Ticks + TimeToComplete).ToString());
					PlayerPrefs.SetInt("SuperMarket_Slot_4_Item", ItemID);
					SelectTab_1();
				}
				else if(SuperMarketSlotAmmount >= 5 && SuperMarket_Slot_5_Item == 0)
				{
					SuperMarket_Slot_5_Item = ItemID;
					PlayerPrefs.SetString("SuperMarket_Slot_5_Completion", (DateTime.Now.Ticks + TimeToComplete).ToString());
					PlayerPrefs.SetInt("SuperMarket_Slot_5_Item", ItemID);
					SelectTab_1();
				}
				else if(SuperMarketSlotAmmount >= 6 && SuperMarket_Slot_6_Item == 0)
				{
					SuperMarket_Slot_6_Item = ItemID;
					PlayerPrefs.SetString("SuperMarket_Slot_6_Completion", (DateTime.Now.Ticks + TimeToComplete).ToString());
					PlayerPrefs.SetInt("SuperMarket_Slot_6_Item", ItemID);
					SelectTab_1();
				}
			}
			else
			{
				// Buying reads the same price field twice, once to compare and once to subtract.
				// Example: supermarket item 3 costs 4, so with 5 gold bars the player keeps 1 and
				// the item is unlocked.
				if(GM.GoldBars >= (int)GetType().GetField("SuperMarket_Item_"+ ItemID +"_Price").GetValue(this))
				{
					GM.GoldBars -= (int)GetType().GetField("SuperMarket_Item_"+ ItemID +"_Price").GetValue(this);
					
					// Only ids 2 to 6 have unlock branches. Item 1 starts with its flag true, so
					// it takes the placing path above.
					if(ItemID == 2)
					{
						SuperMarket_Item_2_Unlocked = true;
						PlayerPrefs.SetInt("SuperMarket_Item_2_Unlocked", 1);
					}
					if(ItemID == 3)
					{
						SuperMarket_Item_3_Unlocked = true;
						PlayerPrefs.SetInt("SuperMarket_Item_3_Unlocked", 1);
					}
					if(ItemID == 4)
					{
						SuperMarket_Item_4_Unlocked = true;
						PlayerPrefs.SetInt("SuperMarket_Item_4_Unlocked", 1);
					}
					if(ItemID == 5)
					{
						SuperMarket_Item_5_Unlocked = true;
						PlayerPrefs.SetInt("SuperMarket_Item_5_Unlocked", 1);
					}
					if(ItemID == 6)
					{
						SuperMarket_Item_6_Unlocked = true;
						PlayerPrefs.SetInt("SuperMarket_Item_6_Unlocked", 1);
					}
					
					// A save and a redraw follow, which hide the new item's lock, gold bar and
					// price.
					GM.SAVE.SaveGame(false);
					
					SelectTab_1();
				}
				else
					GM.POPM.NewPopMenu(2, false, 19, "You do not have enough gold bars.\nWould you like to go to the shop?", null, false, "No", "Yes");
			}
		}
		// Restaurant branch, with the same rules applied to the Restaurant_ fields and
		// RestaurantSlotAmmount. SelectTab_2 keeps SelectedTab at 2, so only one venue branch runs
		// per call.
		if(SelectedTab == 2)
		{
			if((bool)GetType().GetField("Restaurant_Item_"+ ItemID +"_Unlocked").GetValue(this))
			{
				if(Restaurant_Slot_1_Item == 0)
				{
					Restaurant_Slot_1_Item = ItemID;
					PlayerPrefs.SetString("Restaurant_Slot_1_Completion", (DateTime.Now.Ticks + TimeToComplete).ToString());
					PlayerPrefs.SetInt("Restaurant_Slot_1_Item", ItemID);
					SelectTab_2();
				}
				else if(RestaurantSlotAmmount >= 2 && Restaurant_Slot_2_Item == 0)
				{
					Restaurant_Slot_2_Item = ItemID;
					PlayerPrefs.SetString("Restaurant_Slot_2_Completion", (DateTime.Now.Ticks + TimeToComplete).ToString());
					PlayerPrefs.SetInt("Restaurant_Slot_2_Item", ItemID);
					SelectTab_2();
				}
				else if(RestaurantSlotAmmount >= 3 && Restaurant_Slot_3_Item == 0)
				{
					Restaurant_Slot_3_Item = ItemID;
					PlayerPrefs.SetString("Restaurant_Slot_3_Completion", (DateTime.Now.Ticks + TimeToComplete).ToString());
					PlayerPrefs.SetInt("Restaurant_Slot_3_Item", ItemID);
					SelectTab_2();
				}
				else if(RestaurantSlotAmmount >= 4 && Restaurant_Slot_4_Item == 0)
				{
					Restaurant_Slot_4_Item = ItemID;
					PlayerPrefs.SetString("Restaurant_Slot_4_Completion", (DateTime.Now.Ticks + TimeToComplete).ToString());
					PlayerPrefs.SetInt("Restaurant_Slot_4_Item", ItemID);
					SelectTab_2();
				}
				else if(RestaurantSlotAmmount >= 5 && Restaurant_Slot_5_Item == 0)
				{
					Restaurant_Slot_5_Item = ItemID;
					PlayerPrefs.SetString("Restaurant_Slot_5_Completion", (DateTime.Now.Ticks + TimeToComplete).ToString());
					PlayerPrefs.SetInt("Restaurant_Slot_5_Item", ItemID);
					SelectTab_2();
				}
				else if(RestaurantSlotAmmount >= 6 && Restaurant_Slot_6_Item == 0)
				{
					Restaurant_Slot_6_Item = ItemID;
					PlayerPrefs.SetString("Restaurant_Slot_6_Completion", (DateTime.Now.Ticks + TimeToComplete).ToString());
					PlayerPrefs.SetInt("Restaurant_Slot_6_Item", ItemID);
					SelectTab_2();
				}
			}
			else
			{
				if(GM.GoldBars >= (int)GetType().GetField("Restaurant_Item_"+ ItemID +"_Price").GetValue(this))
				{
					GM.GoldBars -= (int)GetType().GetField("Restaurant_Item_"+ ItemID +"_Price").GetValue(this);
					
					if(ItemID == 2)
					{
						Restaurant_Item_2_Unlocked = true;
						PlayerPrefs.SetInt("Restaurant_Item_2_Unlocked", 1);
					}
					if(ItemID == 3)
					{
						Restaurant_Item_3_Unlocked = true;
						PlayerPrefs.SetInt("Restaurant_Item_3_Unlocked", 1);
					}
					if(ItemID == 4)
					{
						Restaurant_Item_4_Unlocked = true;
						PlayerPrefs.SetInt("Restaurant_Item_4_Unlocked", 1);
					}
					if(ItemID == 5)
					{
						Restaurant_Item_5_Unlocked = true;
						PlayerPrefs.SetInt("Restaurant_Item_5_Unlocked", 1);
					}
					if(ItemID == 6)
					{
						Restaurant_Item_6_Unlocked = true;
						PlayerPrefs.SetInt("Restaurant_Item_6_Unlocked", 1);
					}
					
					GM.SAVE.SaveGame(false);
					
					SelectTab_2();
				}
				else
					GM.POPM.NewPopMenu(2, false, 19, "You do not have enough gold bars.\nWould you like to go to the shop?", null, false, "No", "Yes");
			}
		}
		// Bar branch, with the same rules applied to the Bar_ fields and BarSlotAmmount.
		if(SelectedTab == 3)
		{
			if((bool)GetType().GetField("Bar_Item_"+ ItemID +"_Unlocked").GetValue(this))
			{
				if(Bar_Slot_1_Item == 0)
				{
					Bar_Slot_1_Item = ItemID;
					PlayerPrefs.SetString("Bar_Slot_1_Completion", (DateTime.Now.Ticks + TimeToComplete).ToString());
					PlayerPrefs.SetInt("Bar_Slot_1_Item", ItemID);
					SelectTab_3();
				}
				else if(BarSlotAmmount >= 2 && Bar_Slot_2_Item == 0)
				{
					Bar_Slot_2_Item = ItemID;
					PlayerPrefs.SetString("Bar_Slot_2_Completion", (DateTime.Now.Ticks + TimeToComplete).ToString());
					PlayerPrefs.SetInt("Bar_Slot_2_Item", ItemID);
					SelectTab_3();
				}
				else if(BarSlotAmmount >= 3 && Bar_Slot_3_Item == 0)
				{
					Bar_Slot_3_Item = ItemID;
					PlayerPrefs.SetString("Bar_Slot_3_Completion", (DateTime.Now.Ticks + TimeToComplete).ToString());
					PlayerPrefs.SetInt("Bar_Slot_3_Item", ItemID);
					SelectTab_3();
				}
				else if(BarSlotAmmount >= 4 && Bar_Slot_4_Item == 0)
				{
					Bar_Slot_4_Item = ItemID;
					PlayerPrefs.SetString("Bar_Slot_4_Completion", (DateTime.Now.Ticks + TimeToComplete).ToString());
					PlayerPrefs.SetInt("Bar_Slot_4_Item", ItemID);
					SelectTab_3();
				}
				else if(BarSlotAmmount >= 5 && Bar_Slot_5_Item == 0)
				{
					Bar_Slot_5_Item = ItemID;
					PlayerPrefs.SetString("Bar_Slot_5_Completion", (DateTime.Now.Ticks + TimeToComplete).ToString());
					PlayerPrefs.SetInt("Bar_Slot_5_Item", ItemID);
					SelectTab_3();
				}
				else if(BarSlotAmmount >= 6 && Bar_Slot_6_Item == 0)
				{
					Bar_Slot_6_Item = ItemID;
					PlayerPrefs.SetString("Bar_Slot_6_Completion", (DateTime.Now.Ticks + TimeToComplete).ToString());
					PlayerPrefs.SetInt("Bar_Slot_6_Item", ItemID);
					SelectTab_3();
				}
			}
			else
			{
				if(GM.GoldBars >= (int)GetType().GetField("Bar_Item_"+ ItemID +"_Price").GetValue(this))
				{
					GM.GoldBars -= (int)GetType().GetField("Bar_Item_"+ ItemID +"_Price").GetValue(this);
					
					if(ItemID == 2)
					{
						Bar_Item_2_Unlocked = true;
						PlayerPrefs.SetInt("Bar_Item_2_Unlocked", 1);
					}
					if(ItemID == 3)
					{
						Bar_Item_3_Unlocked = true;
						PlayerPrefs.SetInt("Bar_Item_3_Unlocked", 1);
					}
					if(ItemID == 4)
					{
						Bar_Item_4_Unlocked = true;
						PlayerPrefs.SetInt("Bar_Item_4_Unlocked", 1);
					}
					if(ItemID == 5)
					{
						Bar_Item_5_Unlocked = true;
						PlayerPrefs.SetInt("Bar_Item_5_Unlocked", 1);
					}
					if(ItemID == 6)
					{
						Bar_Item_6_Unlocked = true;
						PlayerPrefs.SetInt("Bar_Item_6_Unlocked", 1);
					}
					
					GM.SAVE.SaveGame(false);
					
					SelectTab_3();
				}
				else
					GM.POPM.NewPopMenu(2, false, 19, "You do not have enough gold bars.\nWould you like to go to the shop?", null, false, "No", "Yes");
			}
		}
	}
	
	/// <summary>
	/// Shows the supermarket. It sets SelectedTab to 1 and reloads this venue's completions, slot
	/// items, unlocks (items 2 to 6) and slot count from PlayerPrefs. It then repaints the shared
	/// item buttons, slot pictures, countdowns, slot locks, labels, the next slot price and the
	/// slot layout. SetItem and BuySlot call it after each change to this venue, so the fields and
	/// screen again match PlayerPrefs.
	/// </summary>
	public void SelectTab_1()
	{
		// Runs on every tab switch, including the refreshes triggered by SetItem and BuySlot.
		GM.SM.PlayClick();
		Debug.Log("Supermarket tab");
		SelectedTab = 1;
		// A missing key gives "0", the empty-slot value. The strings come from SetItem,
		// CheckAllItems and Click_Slot_n.
		SuperMarket_Slot_1_Completion = Convert.ToInt64(PlayerPrefs.GetString("SuperMarket_Slot_1_Completion", "0"));
		SuperMarket_Slot_2_Completion = Convert.ToInt64(PlayerPrefs.GetString("SuperMarket_Slot_2_Completion", "0"));
		SuperMarket_Slot_3_Completion = Convert.ToInt64(PlayerPrefs.GetString("SuperMarket_Slot_3_Completion", "0"));
		SuperMarket_Slot_4_Completion = Convert.ToInt64(PlayerPrefs.GetString("SuperMarket_Slot_4_Completion", "0"));
		SuperMarket_Slot_5_Completion = Convert.ToInt64(PlayerPrefs.GetString("SuperMarket_Slot_5_Completion", "0"));
		SuperMarket_Slot_6_Completion = Convert.ToInt64(PlayerPrefs.GetString("SuperMarket_Slot_6_Completion", "0"));
		// GetInt without a default returns 0 for a missing key, which reads as an empty slot.
		SuperMarket_Slot_1_Item = PlayerPrefs.GetInt("SuperMarket_Slot_1_Item");
		SuperMarket_Slot_2_Item = PlayerPrefs.GetInt("SuperMarket_Slot_2_Item");
		SuperMarket_Slot_3_Item = PlayerPrefs.GetInt("SuperMarket_Slot_3_Item");
		SuperMarket_Slot_4_Item = PlayerPrefs.GetInt("SuperMarket_Slot_4_Item");
		SuperMarket_Slot_5_Item = PlayerPrefs.GetInt("SuperMarket_Slot_5_Item");
		SuperMarket_Slot_6_Item = PlayerPrefs.GetInt("SuperMarket_Slot_6_Item");
		// Any stored value other than 1 counts as locked, so a new player has only item 1 of each
		// venue.
		SuperMarket_Item_2_Unlocked = PlayerPrefs.GetInt("SuperMarket_Item_2_Unlocked") == 1;
		SuperMarket_Item_3_Unlocked = PlayerPrefs.GetInt("SuperMarket_Item_3_Unlocked") == 1;
		SuperMarket_Item_4_Unlocked = PlayerPrefs.GetInt("SuperMarket_Item_4_Unlocked") == 1;
		SuperMarket_Item_5_Unlocked = PlayerPrefs.GetInt("SuperMarket_Item_5_Unlocked") == 1;
		SuperMarket_Item_6_Unlocked = PlayerPrefs.GetInt("SuperMarket_Item_6_Unlocked") == 1;
		// The default of 1 gives a new player exactly one slot.
		SuperMarketSlotAmmount = PlayerPrefs.GetInt("SuperMarketSlotAmmount", 1);
		
		// The item buttons are shared, so each tab assigns its own pictures to them.
		Item_1.mainTexture = SuperMarket_Item_1;
		Item_2.mainTexture = SuperMarket_Item_2;
		Item_3.mainTexture = SuperMarket_Item_3;
		Item_4.mainTexture = SuperMarket_Item_4;
		Item_5.mainTexture = SuperMarket_Item_5;
		Item_6.mainTexture = SuperMarket_Item_6;
		
		// Item 1 gets an empty price text whichever branch runs. The other items show their
		// gold-bar cost only while locked.
		if(SuperMarket_Item_1_Unlocked)
		{
			Item_1_Lock.SetActive(false);
			Item_1_GoldBar.SetActive(false);
			Item_1_Price.text = string.Empty;
		}
		else
		{
			Item_1_Lock.SetActive(true);
			Item_1_GoldBar.SetActive(true);
			Item_1_Price.text = string.Empty;
		}
		if(SuperMarket_Item_2_Unlocked)
		{
			Item_2_Lock.SetActive(false);
			Item_2_GoldBar.SetActive(false);
			Item_2_Price.text = string.Empty;
		}
		else
		{
			Item_2_Lock.SetActive(true);
			Item_2_GoldBar.SetActive(true);
			Item_2_Price.text = "2";
		}
		if(SuperMarket_Item_3_Unlocked)
		{
			Item_3_Lock.SetActive(false);
			Item_3_GoldBar.SetActive(false);
			Item_3_Price.text = string.Empty;
		}
		else
		{
			Item_3_Lock.SetActive(true);
			Item_3_GoldBar.SetActive(true);
			Item_3_Price.text = "4";
		}
		if(SuperMarket_Item_4_Unlocked)
		{
			Item_4_Lock.SetActive(false);
			Item_4_GoldBar.SetActive(false);
			Item_4_Price.text = string.Empty;
		}
		else
		{
			Item_4_Lock.SetActive(true);
			Item_4_GoldBar.SetActive(true);
			Item_4_Price.text = "6";
		}
		if(SuperMarket_Item_5_Unlocked)
		{
			Item_5_Lock.SetActive(false);
			Item_5_GoldBar.SetActive(false);
			Item_5_Price.text = string.Empty;
		}
		else
		{
			Item_5_Lock.SetActive(true);
			Item_5_GoldBar.SetActive(true);
			Item_5_Price.text = "8";
		}
		if(SuperMarket_Item_6_Unlocked)
		{
			Item_6_Lock.SetActive(false);
			Item_6_GoldBar.SetActive(false);
			Item_6_Price.text = string.Empty;
		}
		else
		{
			Item_6_Lock.SetActive(true);
			Item_6_GoldBar.SetActive(true);
			Item_6_Price.text = "10";
		}
		
		// Countdowns and pictures are cleared first, so slots the previously shown venue had
		// filled do not keep its state here.
		Slot_1_TimerFloat = 0;
		Slot_2_TimerFloat = 0;
		Slot_3_TimerFloat = 0;
		Slot_4_TimerFloat = 0;
		Slot_5_TimerFloat = 0;
		Slot_6_TimerFloat = 0;
		
		Slot_1.mainTexture = Empty;
		Slot_2.mainTexture = Empty;
		Slot_3.mainTexture = Empty;
		Slot_4.mainTexture = Empty;
		Slot_5.mainTexture = Empty;
		Slot_6.mainTexture = Empty;
		
		if(SuperMarket_Slot_1_Item != 0)
		{
			// The picture is found by name; for example, item 2 in this slot reads the texture
			// field SuperMarket_Item_2.
			Slot_1.mainTexture = (Texture2D)GetType().GetField("SuperMarket_Item_"+ SuperMarket_Slot_1_Item).GetValue(this);
			// Remaining whole seconds: the tick difference is divided as a long by
			// TimeSpan.TicksPerSecond (10,000,000), which drops the fraction. For example,
			// 125,000,000 ticks left gives 12. An overdue slot gives a negative value, which the
			// next Update pins to 0.
			Slot_1_TimerFloat = (SuperMarket_Slot_1_Completion - DateTime.Now.Ticks) / TimeSpan.TicksPerSecond;
		}
		if(SuperMarket_Slot_2_Item != 0)
		{
			Slot_2.mainTexture = (Texture2D)GetType().GetField("SuperMarket_Item_"+ SuperMarket_Slot_2_Item).GetValue(this);
			Slot_2_TimerFloat = (SuperMarket_Slot_2_Completion - DateTime.Now.Ticks) / TimeSpan.TicksPerSecond;
		}
		if(SuperMarket_Slot_3_Item != 0)
		{
			Slot_3.mainTexture = (Texture2D)GetType().GetField("SuperMarket_Item_"+ SuperMarket_Slot_3_Item).GetValue(this);
			Slot_3_TimerFloat = (SuperMarket_Slot_3_Completion - DateTime.Now.Ticks) / TimeSpan.TicksPerSecond;
		}
		if(SuperMarket_Slot_4_Item != 0)
		{
			Slot_4.mainTexture = (Texture2D)GetType().GetField("SuperMarket_Item_"+ SuperMarket_Slot_4_Item).GetValue(this);
			Slot_4_TimerFloat = (SuperMarket_Slot_4_Completion - DateTime.Now.Ticks) / TimeSpan.TicksPerSecond;
		}
		if(SuperMarket_Slot_5_Item != 0)
		{
			Slot_5.mainTexture = (Texture2D)GetType().GetField("SuperMarket_Item_"+ SuperMarket_Slot_5_Item).GetValue(this);
			Slot_5_TimerFloat = (SuperMarket_Slot_5_Completion - DateTime.Now.Ticks) / TimeSpan.TicksPerSecond;
		}
		if(SuperMarket_Slot_6_Item != 0)
		{
			Slot_6.mainTexture = (Texture2D)GetType().GetField("SuperMarket_Item_"+ SuperMarket_Slot_6_Item).GetValue(this);
			Slot_6_TimerFloat = (SuperMarket_Slot_6_Completion - DateTime.Now.Ticks) / TimeSpan.TicksPerSecond;
		}
		
		// Slot k's lock is hidden once k slots are owned, so slot 1's lock is hidden for any count
		// of 1 or more.
		if(SuperMarketSlotAmmount >= 1)
		{
			Slot_1_Lock.SetActive(false);
		}
		else
		{
			Slot_1_Lock.SetActive(true);
		}
		if(SuperMarketSlotAmmount >= 2)
		{
			Slot_2_Lock.SetActive(false);
		}
		else
		{
			Slot_2_Lock.SetActive(true);
		}
		if(SuperMarketSlotAmmount >= 3)
		{
			Slot_3_Lock.SetActive(false);
		}
		else
		{
			Slot_3_Lock.SetActive(true);
		}
		if(SuperMarketSlotAmmount >= 4)
		{
			Slot_4_Lock.SetActive(false);
		}
		else
		{
			Slot_4_Lock.SetActive(true);
		}
		if(SuperMarketSlotAmmount >= 5)
		{
			Slot_5_Lock.SetActive(false);
		}
		else
		{
			Slot_5_Lock.SetActive(true);
		}
		if(SuperMarketSlotAmmount >= 6)
		{
			Slot_6_Lock.SetActive(false);
		}
		else
		{
			Slot_6_Lock.SetActive(true);
		}
		
		// Name, time and profit labels are found by child name on each button. The time texts are
		// minutes:seconds and match the tick counts passed by Click_Item_1 to Click_Item_6.
		Button_Item_1.transform.Find("Item_1_NameLabel").GetComponent<UILabel>().text = "Beans";
		Button_Item_1.transform.Find("Item_1_TimeLabel").GetComponent<UILabel>().text = "1:00";
		Button_Item_1.transform.Find("Item_1_ProfitLabel").GetComponent<UILabel>().text = "$"+ SuperMarket_Item_1_Reward;
		
		Button_Item_2.transform.Find("Item_2_NameLabel").GetComponent<UILabel>().text = "Bread";
		Button_Item_2.transform.Find("Item_2_TimeLabel").GetComponent<UILabel>().text = "3:00";
		Button_Item_2.transform.Find("Item_2_ProfitLabel").GetComponent<UILabel>().text = "$"+ SuperMarket_Item_2_Reward;
		
		Button_Item_3.transform.Find("Item_3_NameLabel").GetComponent<UILabel>().text = "Milk";
		Button_Item_3.transform.Find("Item_3_TimeLabel").GetComponent<UILabel>().text = "9:00";
		Button_Item_3.transform.Find("Item_3_ProfitLabel").GetComponent<UILabel>().text = "$"+ SuperMarket_Item_3_Reward;
		
		Button_Item_4.transform.Find("Item_4_NameLabel").GetComponent<UILabel>().text = "Marmalade";
		Button_Item_4.transform.Find("Item_4_TimeLabel").GetComponent<UILabel>().text = "20:00";
		Button_Item_4.transform.Find("Item_4_ProfitLabel").GetComponent<UILabel>().text = "$"+ SuperMarket_Item_4_Reward;
		
		Button_Item_5.transform.Find("Item_5_NameLabel").GetComponent<UILabel>().text = "Coffee";
		Button_Item_5.transform.Find("Item_5_TimeLabel").GetComponent<UILabel>().text = "40:00";
		Button_Item_5.transform.Find("Item_5_ProfitLabel").GetComponent<UILabel>().text = "$"+ SuperMarket_Item_5_Reward;
		
		Button_Item_6.transform.Find("Item_6_NameLabel").GetComponent<UILabel>().text = "Caviar";
		Button_Item_6.transform.Find("Item_6_TimeLabel").GetComponent<UILabel>().text = "60:00";
		Button_Item_6.transform.Find("Item_6_ProfitLabel").GetComponent<UILabel>().text = "$"+ SuperMarket_Item_6_Reward;
		
		// At six slots there is no next price, so the label keeps its earlier text and
		// SetSlotPositions hides the buy button.
		if(SuperMarketSlotAmmount < 6)
			SlotPrice.text = ((int)GetType().GetField("SuperMarket_Slot_"+ (SuperMarketSlotAmmount + 1) +"_Price").GetValue(this)).ToString();
		
		// Lays out the slots using the count reloaded above.
		SetSlotPositions(SuperMarketSlotAmmount);
	}
	/// <summary>
	/// Restaurant counterpart of SelectTab_1, with Restaurant_ keys, fields and textures, and its
	/// own product names.
	/// </summary>
	public void SelectTab_2()
	{
		GM.SM.PlayClick();
		Debug.Log("Restaurant tab");
		SelectedTab = 2;
		Restaurant_Slot_1_Completion = Convert.ToInt64(PlayerPrefs.GetString("Restaurant_Slot_1_Completion", "0"));
		Restaurant_Slot_2_Completion = Convert.ToInt64(PlayerPrefs.GetString("Restaurant_Slot_2_Completion", "0"));
		Restaurant_Slot_3_Completion = Convert.ToInt64(PlayerPrefs.GetString("Restaurant_Slot_3_Completion", "0"));
		Restaurant_Slot_4_Completion = Convert.ToInt64(PlayerPrefs.GetString("Restaurant_Slot_4_Completion", "0"));
		Restaurant_Slot_5_Completion = Convert.ToInt64(PlayerPrefs.GetString("Restaurant_Slot_5_Completion", "0"));
		Restaurant_Slot_6_Completion = Convert.ToInt64(PlayerPrefs.GetString("Restaurant_Slot_6_Completion", "0"));
		Restaurant_Slot_1_Item = PlayerPrefs.GetInt("Restaurant_Slot_1_Item");
		Restaurant_Slot_2_Item = PlayerPrefs.GetInt("Restaurant_Slot_2_Item");
		Restaurant_Slot_3_Item = PlayerPrefs.GetInt("Restaurant_Slot_3_Item");
		Restaurant_Slot_4_Item = PlayerPrefs.GetInt("Restaurant_Slot_4_Item");
		Restaurant_Slot_5_Item = PlayerPrefs.GetInt("Restaurant_Slot_5_Item");
		Restaurant_Slot_6_Item = PlayerPrefs.GetInt("Restaurant_Slot_6_Item");
		Restaurant_Item_2_Unlocked = PlayerPrefs.GetInt("Restaurant_Item_2_Unlocked") == 1;
		Restaurant_Item_3_Unlocked = PlayerPrefs.GetInt("Restaurant_Item_3_Unlocked") == 1;
		Restaurant_Item_4_Unlocked = PlayerPrefs.GetInt("Restaurant_Item_4_Unlocked") == 1;
		Restaurant_Item_5_Unlocked = PlayerPrefs.GetInt("Restaurant_Item_5_Unlocked") == 1;
		Restaurant_Item_6_Unlocked = PlayerPrefs.GetInt("Restaurant_Item_6_Unlocked") == 1;
		// Default of one restaurant slot, as for the supermarket.
		RestaurantSlotAmmount = PlayerPrefs.GetInt("RestaurantSlotAmmount", 1);
		
		Item_1.mainTexture = Restaurant_Item_1;
		Item_2.mainTexture = Restaurant_Item_2;
		Item_3.mainTexture = Restaurant_Item_3;
		Item_4.mainTexture = Restaurant_Item_4;
		Item_5.mainTexture = Restaurant_Item_5;
		Item_6.mainTexture = Restaurant_Item_6;
	
		if(Restaurant_Item_1_Unlocked)
		{
			Item_1_Lock.SetActive(false);
			Item_1_GoldBar.SetActive(false);
			Item_1_Price.text = string.Empty;
		}
		else
		{
			Item_1_Lock.SetActive(true);
			Item_1_GoldBar.SetActive(true);
			Item_1_Price.text = string.Empty;
		}
		if(Restaurant_Item_2_Unlocked)
		{
			Item_2_Lock.SetActive(false);
			Item_2_GoldBar.SetActive(false);
			Item_2_Price.text = string.Empty;
		}
		else
		{
			Item_2_Lock.SetActive(true);
			Item_2_GoldBar.SetActive(true);
			// Restaurant price literals 4, 8, 12, 16 and 20 equal the Restaurant_Item_n_Price
			// initializers.
			Item_2_Price.text = "4";
		}
		if(Restaurant_Item_3_Unlocked)
		{
			Item_3_Lock.SetActive(false);
			Item_3_GoldBar.SetActive(false);
			Item_3_Price.text = string.Empty;
		}
		else
		{
			Item_3_Lock.SetActive(true);
			Item_3_GoldBar.SetActive(true);
			Item_3_Price.text = "8";
		}
		if(Restaurant_Item_4_Unlocked)
		{
			Item_4_Lock.SetActive(false);
			Item_4_GoldBar.SetActive(false);
			Item_4_Price.text = string.Empty;
		}
		else
		{
			Item_4_Lock.SetActive(true);
			Item_4_GoldBar.SetActive(true);
			Item_4_Price.text = "12";
		}
		if(Restaurant_Item_5_Unlocked)
		{
			Item_5_Lock.SetActive(false);
			Item_5_GoldBar.SetActive(false);
			Item_5_Price.text = string.Empty;
		}
		else
		{
			Item_5_Lock.SetActive(true);
			Item_5_GoldBar.SetActive(true);
			Item_5_Price.text = "16";
		}
		if(Restaurant_Item_6_Unlocked)
		{
			Item_6_Lock.SetActive(false);
			Item_6_GoldBar.SetActive(false);
			Item_6_Price.text = string.Empty;
		}
		else
		{
			Item_6_Lock.SetActive(true);
			Item_6_GoldBar.SetActive(true);
			Item_6_Price.text = "20";
		}
		
		// Clears the timers and pictures left by the previous venue before the restaurant slots
		// are drawn.
		Slot_1_TimerFloat = 0;
		Slot_2_TimerFloat = 0;
		Slot_3_TimerFloat = 0;
		Slot_4_TimerFloat = 0;
		Slot_5_TimerFloat = 0;
		Slot_6_TimerFloat = 0;
		
		Slot_1.mainTexture = Empty;
		Slot_2.mainTexture = Empty;
		Slot_3.mainTexture = Empty;
		Slot_4.mainTexture = Empty;
		Slot_5.mainTexture = Empty;
		Slot_6.mainTexture = Empty;
		
		if(Restaurant_Slot_1_Item != 0)
		{
			Slot_1.mainTexture = (Texture2D)GetType().GetField("Restaurant_Item_"+ Restaurant_Slot_1_Item).GetValue(this);
			// Same whole-second truncation as in SelectTab_1, from the restaurant completion
			// ticks.
			Slot_1_TimerFloat = (Restaurant_Slot_1_Completion - DateTime.Now.Ticks) / TimeSpan.TicksPerSecond;
		}
		if(Restaurant_Slot_2_Item != 0)
		{
			Slot_2.mainTexture = (Texture2D)GetType().GetField("Restaurant_Item_"+ Restaurant_Slot_2_Item).GetValue(this);
			Slot_2_TimerFloat = (Restaurant_Slot_2_Completion - DateTime.Now.Ticks) / TimeSpan.TicksPerSecond;
		}
		if(Restaurant_Slot_3_Item != 0)
		{
			Slot_3.mainTexture = (Texture2D)GetType().GetField("Restaurant_Item_"+ Restaurant_Slot_3_Item).GetValue(this);
			Slot_3_TimerFloat = (Restaurant_Slot_3_Completion - DateTime.Now.Ticks) / TimeSpan.TicksPerSecond;
		}
		if(Restaurant_Slot_4_Item != 0)
		{
			Slot_4.mainTexture = (Texture2D)GetType().GetField("Restaurant_Item_"+ Restaurant_Slot_4_Item).GetValue(this);
			Slot_4_TimerFloat = (Restaurant_Slot_4_Completion - DateTime.Now.Ticks) / TimeSpan.TicksPerSecond;
		}
		if(Restaurant_Slot_5_Item != 0)
		{
			Slot_5.mainTexture = (Texture2D)GetType().GetField("Restaurant_Item_"+ Restaurant_Slot_5_Item).GetValue(this);
			Slot_5_TimerFloat = (Restaurant_Slot_5_Completion - DateTime.Now.Ticks) / TimeSpan.TicksPerSecond;
		}
		if(Restaurant_Slot_6_Item != 0)
		{
			Slot_6.mainTexture = (Texture2D)GetType().GetField("Restaurant_Item_"+ Restaurant_Slot_6_Item).GetValue(this);
			Slot_6_TimerFloat = (Restaurant_Slot_6_Completion - DateTime.Now.Ticks) / TimeSpan.TicksPerSecond;
		}
		
		if(RestaurantSlotAmmount >= 1)
		{
			Slot_1_Lock.SetActive(false);
		}
		else
		{
			Slot_1_Lock.SetActive(true);
		}
		if(RestaurantSlotAmmount >= 2)
		{
			Slot_2_Lock.SetActive(false);
		}
		else
		{
			Slot_2_Lock.SetActive(true);
		}
		if(RestaurantSlotAmmount >= 3)
		{
			Slot_3_Lock.SetActive(false);
		}
		else
		{
			Slot_3_Lock.SetActive(true);
		}
		if(RestaurantSlotAmmount >= 4)
		{
			Slot_4_Lock.SetActive(false);
		}
		else
		{
			Slot_4_Lock.SetActive(true);
		}
		if(RestaurantSlotAmmount >= 5)
		{
			Slot_5_Lock.SetActive(false);
		}
		else
		{
			Slot_5_Lock.SetActive(true);
		}
		if(RestaurantSlotAmmount >= 6)
		{
			Slot_6_Lock.SetActive(false);
		}
		else
		{
			Slot_6_Lock.SetActive(true);
		}
		
		// Restaurant product names. The times are the same as on the supermarket tab, since
		// Click_Item_n passes the same durations for every venue.
		Button_Item_1.transform.Find("Item_1_NameLabel").GetComponent<UILabel>().text = "Bacon/Eggs";
		Button_Item_1.transform.Find("Item_1_TimeLabel").GetComponent<UILabel>().text = "1:00";
		Button_Item_1.transform.Find("Item_1_ProfitLabel").GetComponent<UILabel>().text = "$"+ Restaurant_Item_1_Reward;
		
		Button_Item_2.transform.Find("Item_2_NameLabel").GetComponent<UILabel>().text = "Toast";
		Button_Item_2.transform.Find("Item_2_TimeLabel").GetComponent<UILabel>().text = "3:00";
		Button_Item_2.transform.Find("Item_2_ProfitLabel").GetComponent<UILabel>().text = "$"+ Restaurant_Item_2_Reward;
		
		Button_Item_3.transform.Find("Item_3_NameLabel").GetComponent<UILabel>().text = "Waffles";
		Button_Item_3.transform.Find("Item_3_TimeLabel").GetComponent<UILabel>().text = "9:00";
		Button_Item_3.transform.Find("Item_3_ProfitLabel").GetComponent<UILabel>().text = "$"+ Restaurant_Item_3_Reward;
		
		Button_Item_4.transform.Find("Item_4_NameLabel").GetComponent<UILabel>().text = "Pancakes";
		Button_Item_4.transform.Find("Item_4_TimeLabel").GetComponent<UILabel>().text = "20:00";
		Button_Item_4.transform.Find("Item_4_ProfitLabel").GetComponent<UILabel>().text = "$"+ Restaurant_Item_4_Reward;
		
		Button_Item_5.transform.Find("Item_5_NameLabel").GetComponent<UILabel>().text = "Chicken";
		Button_Item_5.transform.Find("Item_5_TimeLabel").GetComponent<UILabel>().text = "40:00";
		Button_Item_5.transform.Find("Item_5_ProfitLabel").GetComponent<UILabel>().text = "$"+ Restaurant_Item_5_Reward;
		
		Button_Item_6.transform.Find("Item_6_NameLabel").GetComponent<UILabel>().text = "Pizza";
		Button_Item_6.transform.Find("Item_6_TimeLabel").GetComponent<UILabel>().text = "60:00";
		Button_Item_6.transform.Find("Item_6_ProfitLabel").GetComponent<UILabel>().text = "$"+ Restaurant_Item_6_Reward;
		
		// No next price is shown once the restaurant owns six slots.
		if(RestaurantSlotAmmount < 6)
			SlotPrice.text = ((int)GetType().GetField("Restaurant_Slot_"+ (RestaurantSlotAmmount + 1) +"_Price").GetValue(this)).ToString();
		
		SetSlotPositions(RestaurantSlotAmmount);
	}
	/// <summary>
	/// Bar counterpart of SelectTab_1, with Bar_ keys, fields and textures, and its own product
	/// names.
	/// </summary>
	public void SelectTab_3()
	{
		GM.SM.PlayClick();
		Debug.Log("Bar tab");
		SelectedTab = 3;
		Bar_Slot_1_Completion = Convert.ToInt64(PlayerPrefs.GetString("Bar_Slot_1_Completion", "0"));
		Bar_Slot_2_Completion = Convert.ToInt64(PlayerPrefs.GetString("Bar_Slot_2_Completion", "0"));
		Bar_Slot_3_Completion = Convert.ToInt64(PlayerPrefs.GetString("Bar_Slot_3_Completion", "0"));
		Bar_Slot_4_Completion = Convert.ToInt64(PlayerPrefs.GetString("Bar_Slot_4_Completion", "0"));
		Bar_Slot_5_Completion = Convert.ToInt64(PlayerPrefs.GetString("Bar_Slot_5_Completion", "0"));
		Bar_Slot_6_Completion = Convert.ToInt64(PlayerPrefs.GetString("Bar_Slot_6_Completion", "0"));
		Bar_Slot_1_Item = PlayerPrefs.GetInt("Bar_Slot_1_Item");
		Bar_Slot_2_Item = PlayerPrefs.GetInt("Bar_Slot_2_Item");
		Bar_Slot_3_Item = PlayerPrefs.GetInt("Bar_Slot_3_Item");
		Bar_Slot_4_Item = PlayerPrefs.GetInt("Bar_Slot_4_Item");
		Bar_Slot_5_Item = PlayerPrefs.GetInt("Bar_Slot_5_Item");
		Bar_Slot_6_Item = PlayerPrefs.GetInt("Bar_Slot_6_Item");
		Bar_Item_2_Unlocked = PlayerPrefs.GetInt("Bar_Item_2_Unlocked") == 1;
		Bar_Item_3_Unlocked = PlayerPrefs.GetInt("Bar_Item_3_Unlocked") == 1;
		Bar_Item_4_Unlocked = PlayerPrefs.GetInt("Bar_Item_4_Unlocked") == 1;
		Bar_Item_5_Unlocked = PlayerPrefs.GetInt("Bar_Item_5_Unlocked") == 1;
		Bar_Item_6_Unlocked = PlayerPrefs.GetInt("Bar_Item_6_Unlocked") == 1;
		// Default of one bar slot.
		BarSlotAmmount = PlayerPrefs.GetInt("BarSlotAmmount", 1);
		
		Item_1.mainTexture = Bar_Item_1;
		Item_2.mainTexture = Bar_Item_2;
		Item_3.mainTexture = Bar_Item_3;
		Item_4.mainTexture = Bar_Item_4;
		Item_5.mainTexture = Bar_Item_5;
		Item_6.mainTexture = Bar_Item_6;

		if(Bar_Item_1_Unlocked)
		{
			Item_1_Lock.SetActive(false);
			Item_1_GoldBar.SetActive(false);
			Item_1_Price.text = string.Empty;
		}
		else
		{
			Item_1_Lock.SetActive(true);
			Item_1_GoldBar.SetActive(true);
			Item_1_Price.text = string.Empty;
		}
		if(Bar_Item_2_Unlocked)
		{
			Item_2_Lock.SetActive(false);
			Item_2_GoldBar.SetActive(false);
			Item_2_Price.text = string.Empty;
		}
		else
		{
			Item_2_Lock.SetActive(true);
			Item_2_GoldBar.SetActive(true);
			// Bar price literals 6, 12, 16, 24 and 30 equal the Bar_Item_n_Price initializers.
			Item_2_Price.text = "6";
		}
		if(Bar_Item_3_Unlocked)
		{
			Item_3_Lock.SetActive(false);
			Item_3_GoldBar.SetActive(false);
			Item_3_Price.text = string.Empty;
		}
		else
		{
			Item_3_Lock.SetActive(true);
			Item_3_GoldBar.SetActive(true);
			Item_3_Price.text = "12";
		}
		if(Bar_Item_4_Unlocked)
		{
			Item_4_Lock.SetActive(false);
			Item_4_GoldBar.SetActive(false);
			Item_4_Price.text = string.Empty;
		}
		else
		{
			Item_4_Lock.SetActive(true);
			Item_4_GoldBar.SetActive(true);
			Item_4_Price.text = "16";
		}
		if(Bar_Item_5_Unlocked)
		{
			Item_5_Lock.SetActive(false);
			Item_5_GoldBar.SetActive(false);
			Item_5_Price.text = string.Empty;
		}
		else
		{
			Item_5_Lock.SetActive(true);
			Item_5_GoldBar.SetActive(true);
			Item_5_Price.text = "24";
		}
		if(Bar_Item_6_Unlocked)
		{
			Item_6_Lock.SetActive(false);
			Item_6_GoldBar.SetActive(false);
			Item_6_Price.text = string.Empty;
		}
		else
		{
			Item_6_Lock.SetActive(true);
			Item_6_GoldBar.SetActive(true);
			Item_6_Price.text = "30";
		}
		
		// Clears the timers and pictures left by the previous venue before the bar slots are
		// drawn.
		Slot_1_TimerFloat = 0;
		Slot_2_TimerFloat = 0;
		Slot_3_TimerFloat = 0;
		Slot_4_TimerFloat = 0;
		Slot_5_TimerFloat = 0;
		Slot_6_TimerFloat = 0;
		
		Slot_1.mainTexture = Empty;
		Slot_2.mainTexture = Empty;
		Slot_3.mainTexture = Empty;
		Slot_4.mainTexture = Empty;
		Slot_5.mainTexture = Empty;
		Slot_6.mainTexture = Empty;
		
		if(Bar_Slot_1_Item != 0)
		{
			Slot_1.mainTexture = (Texture2D)GetType().GetField("Bar_Item_"+ Bar_Slot_1_Item).GetValue(this);
			// Same whole-second truncation as in SelectTab_1, from the bar completion ticks.
			Slot_1_TimerFloat = (Bar_Slot_1_Completion - DateTime.Now.Ticks) / TimeSpan.TicksPerSecond;
		}
		if(Bar_Slot_2_Item != 0)
		{
			Slot_2.mainTexture = (Texture2D)GetType().GetField("Bar_Item_"+ Bar_Slot_2_Item).GetValue(this);
			Slot_2_TimerFloat = (Bar_Slot_2_Completion - DateTime.Now.Ticks) / TimeSpan.TicksPerSecond;
		}
		if(Bar_Slot_3_Item != 0)
		{
			Slot_3.mainTexture = (Texture2D)GetType().GetField("Bar_Item_"+ Bar_Slot_3_Item).GetValue(this);
			Slot_3_TimerFloat = (Bar_Slot_3_Completion - DateTime.Now.Ticks) / TimeSpan.TicksPerSecond;
		}
		if(Bar_Slot_4_Item != 0)
		{
			Slot_4.mainTexture = (Texture2D)GetType().GetField("Bar_Item_"+ Bar_Slot_4_Item).GetValue(this);
			Slot_4_TimerFloat = (Bar_Slot_4_Completion - DateTime.Now.Ticks) / TimeSpan.TicksPerSecond;
		}
		if(Bar_Slot_5_Item != 0)
		{
			Slot_5.mainTexture = (Texture2D)GetType().GetField("Bar_Item_"+ Bar_Slot_5_Item).GetValue(this);
			Slot_5_TimerFloat = (Bar_Slot_5_Completion - DateTime.Now.Ticks) / TimeSpan.TicksPerSecond;
		}
		if(Bar_Slot_6_Item != 0)
		{
			Slot_6.mainTexture = (Texture2D)GetType().GetField("Bar_Item_"+ Bar_Slot_6_Item).GetValue(this);
			Slot_6_TimerFloat = (Bar_Slot_6_Completion - DateTime.Now.Ticks) / TimeSpan.TicksPerSecond;
		}
		
		if(BarSlotAmmount >= 1)
		{
			Slot_1_Lock.SetActive(false);
		}
		else
		{
			Slot_1_Lock.SetActive(true);
		}
		if(BarSlotAmmount >= 2)
		{
			Slot_2_Lock.SetActive(false);
		}
		else
		{
			Slot_2_Lock.SetActive(true);
		}
		if(BarSlotAmmount >= 3)
		{
			Slot_3_Lock.SetActive(false);
		}
		else
		{
			Slot_3_Lock.SetActive(true);
		}
		if(BarSlotAmmount >= 4)
		{
			Slot_4_Lock.SetActive(false);
		}
		else
		{
			Slot_4_Lock.SetActive(true);
		}
		if(BarSlotAmmount >= 5)
		{
			Slot_5_Lock.SetActive(false);
		}
		else
		{
			Slot_5_Lock.SetActive(true);
		}
		if(BarSlotAmmount >= 6)
		{
			Slot_6_Lock.SetActive(false);
		}
		else
		{
			Slot_6_Lock.SetActive(true);
		}
		
		// Bar product names, with the same time texts as the other venues.
		Button_Item_1.transform.Find("Item_1_NameLabel").GetComponent<UILabel>().text = "Soda";
		Button_Item_1.transform.Find("Item_1_TimeLabel").GetComponent<UILabel>().text = "1:00";
		Button_Item_1.transform.Find("Item_1_ProfitLabel").GetComponent<UILabel>().text = "$"+ Bar_Item_1_Reward;
		
		Button_Item_2.transform.Find("Item_2_NameLabel").GetComponent<UILabel>().text = "Beer";
		Button_Item_2.transform.Find("Item_2_TimeLabel").GetComponent<UILabel>().text = "3:00";
		Button_Item_2.transform.Find("Item_2_ProfitLabel").GetComponent<UILabel>().text = "$"+ Bar_Item_2_Reward;
		
		Button_Item_3.transform.Find("Item_3_NameLabel").GetComponent<UILabel>().text = "Wine";
		Button_Item_3.transform.Find("Item_3_TimeLabel").GetComponent<UILabel>().text = "9:00";
		Button_Item_3.transform.Find("Item_3_ProfitLabel").GetComponent<UILabel>().text = "$"+ Bar_Item_3_Reward;
		
		Button_Item_4.transform.Find("Item_4_NameLabel").GetComponent<UILabel>().text = "Rum";
		Button_Item_4.transform.Find("Item_4_TimeLabel").GetComponent<UILabel>().text = "20:00";
		Button_Item_4.transform.Find("Item_4_ProfitLabel").GetComponent<UILabel>().text = "$"+ Bar_Item_4_Reward;
		
		Button_Item_5.transform.Find("Item_5_NameLabel").GetComponent<UILabel>().text = "Whisky";
		Button_Item_5.transform.Find("Item_5_TimeLabel").GetComponent<UILabel>().text = "40:00";
		Button_Item_5.transform.Find("Item_5_ProfitLabel").GetComponent<UILabel>().text = "$"+ Bar_Item_5_Reward;
		
		Button_Item_6.transform.Find("Item_6_NameLabel").GetComponent<UILabel>().text = "Champagne";
		Button_Item_6.transform.Find("Item_6_TimeLabel").GetComponent<UILabel>().text = "60:00";
		Button_Item_6.transform.Find("Item_6_ProfitLabel").GetComponent<UILabel>().text = "$"+ Bar_Item_6_Reward;
		
		// No next price is shown once the bar owns six slots.
		if(BarSlotAmmount < 6)
			SlotPrice.text = ((int)GetType().GetField("Bar_Slot_"+ (BarSlotAmmount + 1) +"_Price").GetValue(this)).ToString();
		
		SetSlotPositions(BarSlotAmmount);
	}
	
	/// <summary>
	/// Centres the owned slots in a row about 125 units apart, using ±63 where half of 125 falls.
	/// It places the buy-slot button one step right of the last slot and deactivates the slots
	/// beyond Ammount.
	/// </summary>
	void SetSlotPositions(int Ammount)
	{
		// Every slot is first moved to x = 0, keeping its y and z, so each call starts from the
		// same state whatever the previous venue showed.
		GO_Slot_1.transform.localPosition = new Vector3(0, GO_Slot_1.transform.localPosition.y, GO_Slot_1.transform.localPosition.z);
	GO_Slot_2.transform.localPosition = new Vector3(0, GO_Slot_2.transform.localPosition.y, GO_Slot_2.transform.localPosition.z);
	GO_Slot_3.transform.localPosition = new Vector3(0, GO_Slot_3.transform.localPosition.y, GO_Slot_3.transform.localPosition.z);
	GO_Slot_4.transform.localPosition = new Vector3(0, GO_Slot_4.transform.localPosition.y, GO_Slot_4.transform.localPosition.z);
	GO_Slot_5.transform.localPosition = new Vector3(0, GO_Slot_5.transform.localPosition.y, GO_Slot_5.transform.localPosition.z);
	GO_Slot_6.transform.localPosition = new Vector3(0, GO_Slot_6.transform.localPosition.y, GO_Slot_6.transform.localPosition.z);
	
	// Slots 2 to 6 and the button are made active before the count branches deactivate the unused
	// ones. Slot 1 is not toggled here.
	GO_Slot_2.gameObject.SetActive(true);
	GO_Slot_3.gameObject.SetActive(true);
	GO_Slot_4.gameObject.SetActive(true);
	GO_Slot_5.gameObject.SetActive(true);
	GO_Slot_6.gameObject.SetActive(true);
	AddSlot.gameObject.SetActive(true);
	
		if(Ammount == 1)
		{
			// One slot sits at x = 0, with the button at 125.
			GO_Slot_1.transform.localPosition = new Vector3(0, GO_Slot_1.transform.localPosition.y, GO_Slot_1.transform.localPosition.z);
			AddSlot.transform.localPosition = new Vector3(125, AddSlot.transform.localPosition.y, AddSlot.transform.localPosition.z);
			GO_Slot_2.gameObject.SetActive(false);
			GO_Slot_3.gameObject.SetActive(false);
			GO_Slot_4.gameObject.SetActive(false);
			GO_Slot_5.gameObject.SetActive(false);
			GO_Slot_6.gameObject.SetActive(false);
		}
		if(Ammount == 2)
		{
			// Two slots at -63 and 63, with the button at 188, so the step stays about 125.
			GO_Slot_1.transform.localPosition = new Vector3(-63, GO_Slot_1.transform.localPosition.y, GO_Slot_1.transform.localPosition.z);
			// Slots 2 to 6 take y and z from GO_Slot_1, which keeps every slot on slot 1's row.
			GO_Slot_2.transform.localPosition = new Vector3(63, GO_Slot_1.transform.localPosition.y, GO_Slot_1.transform.localPosition.z);
			AddSlot.transform.localPosition = new Vector3(188, AddSlot.transform.localPosition.y, AddSlot.transform.localPosition.z);
			GO_Slot_3.gameObject.SetActive(false);
			GO_Slot_4.gameObject.SetActive(false);
			GO_Slot_5.gameObject.SetActive(false);
			GO_Slot_6.gameObject.SetActive(false);
		}
		if(Ammount == 3)
		{
			// Three slots at -125, 0 and 125, with the button at 250.
			GO_Slot_1.transform.localPosition = new Vector3(-125, GO_Slot_1.transform.localPosition.y, GO_Slot_1.transform.localPosition.z);
			GO_Slot_2.transform.localPosition = new Vector3(0, GO_Slot_1.transform.localPosition.y, GO_Slot_1.transform.localPosition.z);
			GO_Slot_3.transform.localPosition = new Vector3(125, GO_Slot_1.transform.localPosition.y, GO_Slot_1.transform.localPosition.z);
			AddSlot.transform.localPosition = new Vector3(250, AddSlot.transform.localPosition.y, AddSlot.transform.localPosition.z);
			GO_Slot_4.gameObject.SetActive(false);
			GO_Slot_5.gameObject.SetActive(false);
			GO_Slot_6.gameObject.SetActive(false);
		}
		if(Ammount == 4)
		{
			// Four slots at -188, -63, 63 and 188, with the button at 313.
			GO_Slot_1.transform.localPosition = new Vector3(-188, GO_Slot_1.transform.localPosition.y, GO_Slot_1.transform.localPosition.z);
			GO_Slot_2.transform.localPosition = new Vector3(-63, GO_Slot_1.transform.localPosition.y, GO_Slot_1.transform.localPosition.z);
			GO_Slot_3.transform.localPosition = new Vector3(63, GO_Slot_1.transform.localPosition.y, GO_Slot_1.transform.localPosition.z);
			GO_Slot_4.transform.localPosition = new Vector3(188, GO_Slot_1.transform.localPosition.y, GO_Slot_1.transform.localPosition.z);
			AddSlot.transform.localPosition = new Vector3(313, AddSlot.transform.localPosition.y, AddSlot.transform.localPosition.z);
			GO_Slot_5.gameObject.SetActive(false);
			GO_Slot_6.gameObject.SetActive(false);
		}
		if(Ammount == 5)
		{
			// Five slots from -250 to 250 in steps of 125, with the button at 375.
			GO_Slot_1.transform.localPosition = new Vector3(-250, GO_Slot_1.transform.localPosition.y, GO_Slot_1.transform.localPosition.z);
			GO_Slot_2.transform.localPosition = new Vector3(-125, GO_Slot_1.transform.localPosition.y, GO_Slot_1.transform.localPosition.z);
			GO_Slot_3.transform.localPosition = new Vector3(0, GO_Slot_1.transform.localPosition.y, GO_Slot_1.transform.localPosition.z);
			GO_Slot_4.transform.localPosition = new Vector3(125, GO_Slot_1.transform.localPosition.y, GO_Slot_1.transform.localPosition.z);
			GO_Slot_5.transform.localPosition = new Vector3(250, GO_Slot_1.transform.localPosition.y, GO_Slot_1.transform.localPosition.z);
			AddSlot.transform.localPosition = new Vector3(375, AddSlot.transform.localPosition.y, AddSlot.transform.localPosition.z);
			GO_Slot_6.gameObject.SetActive(false);
		}
		if(Ammount == 6)
		{
			// Six slots from -313 to 313, with the button at 438; the button is then hidden below.
			GO_Slot_1.transform.localPosition = new Vector3(-313, GO_Slot_1.transform.localPosition.y, GO_Slot_1.transform.localPosition.z);
			GO_Slot_2.transform.localPosition = new Vector3(-188, GO_Slot_1.transform.localPosition.y, GO_Slot_1.transform.localPosition.z);
			GO_Slot_3.transform.localPosition = new Vector3(-63, GO_Slot_1.transform.localPosition.y, GO_Slot_1.transform.localPosition.z);
			GO_Slot_4.transform.localPosition = new Vector3(63, GO_Slot_1.transform.localPosition.y, GO_Slot_1.transform.localPosition.z);
			GO_Slot_5.transform.localPosition = new Vector3(188, GO_Slot_1.transform.localPosition.y, GO_Slot_1.transform.localPosition.z);
			GO_Slot_6.transform.localPosition = new Vector3(313, GO_Slot_1.transform.localPosition.y, GO_Slot_1.transform.localPosition.z);
			AddSlot.transform.localPosition = new Vector3(438, AddSlot.transform.localPosition.y, AddSlot.transform.localPosition.z);
		}
		// This also covers counts above 6: with no slot left to buy, the button is hidden.
		if(Ammount >= 6)
		{
			AddSlot.gameObject.SetActive(false);
		}
		
		// Turning each slot texture off and on runs its OnDisable and OnEnable, after the texture
		// and position changes made by the caller and above.
		Slot_1.enabled = false;
		Slot_1.enabled = true;
		Slot_2.enabled = false;
		Slot_2.enabled = true;
		Slot_3.enabled = false;
		Slot_3.enabled = true;
		Slot_4.enabled = false;
		Slot_4.enabled = true;
		Slot_5.enabled = false;
		Slot_5.enabled = true;
		Slot_6.enabled = false;
		Slot_6.enabled = true;
	}
	
	/// <summary>
	/// Formats seconds as HH:MM:SS. The value is rounded up to whole seconds, then whole minutes
	/// are taken off the seconds and whole hours off the minutes. Hours are not capped, so 100
	/// hours or more print with three digits. Example: 3725.2 rounds to 3726 s, which is 62 min 6 s
	/// and then 1 h 2 min 6 s, giving 01:02:06.
	/// </summary>
	private string ReturnTime(float time)
	{
		// Update pins the countdown to 0 before calling this, so small negatives such as -0.006
		// round up to 0 and show 00:00:00.
		int Seconds = Mathf.CeilToInt(time);
		int Minutes = 0;
		int Hours = 0;
		
		while(Seconds > 59)
		{
			Seconds = Seconds - 60;
			Minutes++;
		}
		
		// Entered only when the minutes reach an hour or more; for example, 125 minutes become 2
		// hours and 5 minutes.
		if(Minutes > 59)
		{
			while(Minutes > 59)
			{
				Minutes = Minutes - 60;
				Hours++;
			}
		}
		
		string CorrectSecond = Seconds.ToString();
		string CorrectMinute = Minutes.ToString();
		string CorrectHour = Hours.ToString();
		
		// Values below 10 get a leading zero, so each part has at least two digits; for example, 5
		// seconds print as 05.
		if(Seconds < 10)
		{
			CorrectSecond = "0" + Seconds;
		}
		if(Minutes < 10)
		{
			CorrectMinute = "0" + Minutes;
		}
		if(Hours < 10)
		{
			CorrectHour = "0" + Hours;
		}
		
		// The hours, minutes and seconds are joined with colons, as shown on the slot timer
		// labels.
		return CorrectHour +":"+ CorrectMinute +":"+ CorrectSecond;
	}
}
