/*
 * Holds a fixed stat table for weapons numbered 1 to 12, with one group of public fields per
 * weapon, and loads one weapon's row into the current-weapon fields on request.
 * SetWeaponInformation builds each field name from the ID and reads the value by reflection. It
 * writes the values into this object's WeaponAccuracy to WeaponPrice fields and, unless told not
 * to, into the same-named members of GM.PM. Callers then read either set of copied values.
 */
using UnityEngine;

public class WeaponInformation : MonoBehaviour 
{
	/// <summary>
	/// Used only to reach GM.PM, the target of the optional copy in SetWeaponInformation.
	/// </summary>
	public GameManager GM;
	
    /// <summary>
    /// These seven current-weapon fields are hidden from the Inspector and are filled only by
    /// SetWeaponInformation.
    /// </summary>
    [HideInInspector]
    public int WeaponAccuracy;
	[HideInInspector]
    public int WeaponDamage;
	[HideInInspector]
    public int WeaponClipSize;
	[HideInInspector]
    public float WeaponDelay;
	[HideInInspector]
    public int TimesToShootPerSalvo;
	[HideInInspector]
    public int BulletsPerShot;
    [HideInInspector]
    public int WeaponPrice;

    /// <summary>
    /// Field names must match Weapon_&lt;ID&gt;_&lt;stat&gt;, with the price as
    /// Weapon_&lt;ID&gt;_Price, because SetWeaponInformation looks them up by that exact string. A
    /// renamed field fails only when its weapon is loaded at run time, not at compile time.
    /// Weapon_1_Price has no initializer, so weapon 1 costs 0. Every other row sets all seven
    /// values.
    /// </summary>
    [HideInInspector]
    public int Weapon_1_Price;
    [HideInInspector]
    public int Weapon_1_WeaponAccuracy = 3;
    [HideInInspector]
    public int Weapon_1_WeaponDamage = 1;
    [HideInInspector]
    public int Weapon_1_WeaponClipSize = 6;
    /// <summary>
    /// Delays are floats and are read back with a (float) cast, while the other stats use (int).
    /// Changing a field's type needs the matching cast changed too.
    /// </summary>
    [HideInInspector]
    public float Weapon_1_WeaponDelay = 0.3f;
    [HideInInspector]
    public int Weapon_1_TimesToShootPerSalvo = 1;
    [HideInInspector]
    public int Weapon_1_BulletsPerShot = 1;

    [HideInInspector]
    public int Weapon_2_WeaponAccuracy = 3;
    [HideInInspector]
    public int Weapon_2_WeaponDamage = 2;
    [HideInInspector]
    public int Weapon_2_WeaponClipSize = 7;
    [HideInInspector]
    public float Weapon_2_WeaponDelay = 0.3f;
    [HideInInspector]
    public int Weapon_2_TimesToShootPerSalvo = 1;
    [HideInInspector]
    public int Weapon_2_BulletsPerShot = 1;
    /// <summary>
    /// Prices do not follow the numbering. Weapons 4, 8 and 12 cost 4, 12 and 20. The rest rise in
    /// steps of 30, from 30 for weapon 2 up to 240 for weapon 11.
    /// </summary>
    [HideInInspector]
    public int Weapon_2_Price = 30;

    [HideInInspector]
    public int Weapon_3_WeaponAccuracy = 3;
    [HideInInspector]
    public int Weapon_3_WeaponDamage = 4;
    [HideInInspector]
    public int Weapon_3_WeaponClipSize = 6;
    [HideInInspector]
    public float Weapon_3_WeaponDelay = 0.3f;
    [HideInInspector]
    public int Weapon_3_TimesToShootPerSalvo = 1;
    [HideInInspector]
    public int Weapon_3_BulletsPerShot = 1;
    [HideInInspector]
    public int Weapon_3_Price = 60;

    [HideInInspector]
    public int Weapon_4_WeaponAccuracy = 3;
    [HideInInspector]
    public int Weapon_4_WeaponDamage = 8;
    [HideInInspector]
    public int Weapon_4_WeaponClipSize = 5;
    [HideInInspector]
    public float Weapon_4_WeaponDelay = 0.3f;
    [HideInInspector]
    public int Weapon_4_TimesToShootPerSalvo = 1;
    [HideInInspector]
    public int Weapon_4_BulletsPerShot = 1;
    [HideInInspector]
    public int Weapon_4_Price = 4;

    [HideInInspector]
    public int Weapon_5_WeaponAccuracy = 6;
    [HideInInspector]
    public int Weapon_5_WeaponDamage = 1;
    [HideInInspector]
    public int Weapon_5_WeaponClipSize = 15;
    [HideInInspector]
    public float Weapon_5_WeaponDelay = 0.2f;
    [HideInInspector]
    public int Weapon_5_TimesToShootPerSalvo = 1;
    [HideInInspector]
    public int Weapon_5_BulletsPerShot = 1;
    [HideInInspector]
    public int Weapon_5_Price = 90;

    [HideInInspector]
    public int Weapon_6_WeaponAccuracy = 3;
    [HideInInspector]
    public int Weapon_6_WeaponDamage = 1;
    [HideInInspector]
    public int Weapon_6_WeaponClipSize = 20;
    [HideInInspector]
    public float Weapon_6_WeaponDelay = 0.1f;
    /// <summary>
    /// Weapons 6, 7 and 8 pair a 0.1 delay with 5, 5 and 10 shots per salvo. No other row sets this
    /// count above 1.
    /// </summary>
    [HideInInspector]
    public int Weapon_6_TimesToShootPerSalvo = 5;
    [HideInInspector]
    public int Weapon_6_BulletsPerShot = 1;
    [HideInInspector]
    public int Weapon_6_Price = 120;

    [HideInInspector]
    public int Weapon_7_WeaponAccuracy = 3;
    [HideInInspector]
    public int Weapon_7_WeaponDamage = 1;
    [HideInInspector]
    public int Weapon_7_WeaponClipSize = 50;
    [HideInInspector]
    public float Weapon_7_WeaponDelay = 0.1f;
    [HideInInspector]
    public int Weapon_7_TimesToShootPerSalvo = 5;
    [HideInInspector]
    public int Weapon_7_BulletsPerShot = 1;
    [HideInInspector]
    public int Weapon_7_Price = 150;

    [HideInInspector]
    public int Weapon_8_WeaponAccuracy = 3;
    [HideInInspector]
    public int Weapon_8_WeaponDamage = 3;
    [HideInInspector]
    public int Weapon_8_WeaponClipSize = 100;
    [HideInInspector]
    public float Weapon_8_WeaponDelay = 0.1f;
    [HideInInspector]
    public int Weapon_8_TimesToShootPerSalvo = 10;
    [HideInInspector]
    public int Weapon_8_BulletsPerShot = 1;
    [HideInInspector]
    public int Weapon_8_Price = 12;

    /// <summary>
    /// Weapons 9 to 12 fire 8 or 16 bullets per shot at accuracy 1, the only rows with more than
    /// one bullet per shot.
    /// </summary>
    [HideInInspector]
    public int Weapon_9_WeaponAccuracy = 1;
    [HideInInspector]
    public int Weapon_9_WeaponDamage = 1;
    [HideInInspector]
    public int Weapon_9_WeaponClipSize = 1;
    [HideInInspector]
    public float Weapon_9_WeaponDelay = 0.5f;
    [HideInInspector]
    public int Weapon_9_TimesToShootPerSalvo = 1;
    [HideInInspector]
    public int Weapon_9_BulletsPerShot = 8;
    [HideInInspector]
    public int Weapon_9_Price = 180;

    [HideInInspector]
    public int Weapon_10_WeaponAccuracy = 1;
    [HideInInspector]
    public int Weapon_10_WeaponDamage = 1;
    [HideInInspector]
    public int Weapon_10_WeaponClipSize = 2;
    [HideInInspector]
    public float Weapon_10_WeaponDelay = 0.5f;
    [HideInInspector]
    public int Weapon_10_TimesToShootPerSalvo = 1;
    [HideInInspector]
    public int Weapon_10_BulletsPerShot = 8;
    [HideInInspector]
    public int Weapon_10_Price = 210;

    [HideInInspector]
    public int Weapon_11_WeaponAccuracy = 1;
    [HideInInspector]
    public int Weapon_11_WeaponDamage = 1;
    [HideInInspector]
    public int Weapon_11_WeaponClipSize = 2;
    [HideInInspector]
    public float Weapon_11_WeaponDelay = 0.5f;
    [HideInInspector]
    public int Weapon_11_TimesToShootPerSalvo = 1;
    [HideInInspector]
    public int Weapon_11_BulletsPerShot = 16;
    [HideInInspector]
    public int Weapon_11_Price = 240;

    [HideInInspector]
    public int Weapon_12_WeaponAccuracy = 1;
    [HideInInspector]
    public int Weapon_12_WeaponDamage = 3;
    [HideInInspector]
    public int Weapon_12_WeaponClipSize = 4;
    [HideInInspector]
    public float Weapon_12_WeaponDelay = 0.5f;
    [HideInInspector]
    public int Weapon_12_TimesToShootPerSalvo = 1;
    [HideInInspector]
    public int Weapon_12_BulletsPerShot = 16;
    [HideInInspector]
    public int Weapon_12_Price = 20;
    
	/// <summary>
	/// ID must be 1 to 12. For any other value GetField returns null, and the GetValue call on it
	/// throws. For example, ID 7 gives accuracy 3, damage 1, clip 50, delay 0.1, 5 shots per salvo,
	/// 1 bullet per shot and price 150.
	/// </summary>
	public void SetWeaponInformation(int ID, bool UpdatePlayerManager = true)
    {
        // With UpdatePlayerManager false, only this object's current-weapon fields change and
        // GM.PM keeps its values.
        if (UpdatePlayerManager)
        {
            // GetField with no binding flags finds only public instance fields, which all table
            // fields are. The cast unboxes the returned object, so it must match the field's
            // declared type or it throws.
            GM.PM.WeaponAccuracy = (int)this.GetType().GetField("Weapon_" + ID + "_WeaponAccuracy").GetValue(this);
            GM.PM.WeaponDamage = (int)this.GetType().GetField("Weapon_" + ID + "_WeaponDamage").GetValue(this);

            GM.PM.WeaponClipSize = (int)this.GetType().GetField("Weapon_" + ID + "_WeaponClipSize").GetValue(this);
            GM.PM.WeaponDelay = (float)this.GetType().GetField("Weapon_" + ID + "_WeaponDelay").GetValue(this);
            GM.PM.TimesToShootPerSalvo = (int)this.GetType().GetField("Weapon_" + ID + "_TimesToShootPerSalvo").GetValue(this);
            GM.PM.BulletsPerShot = (int)this.GetType().GetField("Weapon_" + ID + "_BulletsPerShot").GetValue(this);
            GM.PM.WeaponPrice = (int)this.GetType().GetField("Weapon_" + ID + "_Price").GetValue(this);
        }

        // The same seven lookups run again for this object's own fields, whether or not PM was
        // updated, so both copies end up holding identical values.
        WeaponAccuracy = (int)this.GetType().GetField("Weapon_" + ID + "_WeaponAccuracy").GetValue(this);
        WeaponDamage = (int)this.GetType().GetField("Weapon_" + ID + "_WeaponDamage").GetValue(this);

        WeaponClipSize = (int)this.GetType().GetField("Weapon_" + ID + "_WeaponClipSize").GetValue(this);
        WeaponDelay = (float)this.GetType().GetField("Weapon_" + ID + "_WeaponDelay").GetValue(this);
        TimesToShootPerSalvo = (int)this.GetType().GetField("Weapon_" + ID + "_TimesToShootPerSalvo").GetValue(this);
        BulletsPerShot = (int)this.GetType().GetField("Weapon_" + ID + "_BulletsPerShot").GetValue(this);
        WeaponPrice = (int)this.GetType().GetField("Weapon_" + ID + "_Price").GetValue(this);
    }
}
