/*
 * Holds fifty integer arrays, numbered 0 through 49, that are filled in the Unity Inspector. The
 * component has no methods of its own, so the values are used only where other code reads these
 * fields.
 */
using UnityEngine;

public class MissionSettings : MonoBehaviour
{

    /// <summary>
    /// Nothing here sets or checks an array's length, so each array may hold any number of entries,
    /// including none. The suffixes run from 0 to 49 with no gaps, which allows them to be reached
    /// by an index-built name.
    /// </summary>
    public int[] MissionArray_0;
    public int[] MissionArray_1;
    public int[] MissionArray_2;
    public int[] MissionArray_3;
    public int[] MissionArray_4;
    public int[] MissionArray_5;
    public int[] MissionArray_6;
    public int[] MissionArray_7;
    public int[] MissionArray_8;
    public int[] MissionArray_9;
    public int[] MissionArray_10;
    public int[] MissionArray_11;
    public int[] MissionArray_12;
    public int[] MissionArray_13;
    public int[] MissionArray_14;
    public int[] MissionArray_15;
    public int[] MissionArray_16;
    public int[] MissionArray_17;
    public int[] MissionArray_18;
    public int[] MissionArray_19;
    public int[] MissionArray_20;
    public int[] MissionArray_21;
    public int[] MissionArray_22;
    public int[] MissionArray_23;
    public int[] MissionArray_24;
    public int[] MissionArray_25;
    public int[] MissionArray_26;
    public int[] MissionArray_27;
    public int[] MissionArray_28;
    public int[] MissionArray_29;
    public int[] MissionArray_30;
    public int[] MissionArray_31;
    public int[] MissionArray_32;
    public int[] MissionArray_33;
    public int[] MissionArray_34;
    public int[] MissionArray_35;
    public int[] MissionArray_36;
    public int[] MissionArray_37;
    public int[] MissionArray_38;
    public int[] MissionArray_39;
    public int[] MissionArray_40;
    public int[] MissionArray_41;
    public int[] MissionArray_42;
    public int[] MissionArray_43;
    public int[] MissionArray_44;
    public int[] MissionArray_45;
    public int[] MissionArray_46;
    public int[] MissionArray_47;
    public int[] MissionArray_48;
    public int[] MissionArray_49;
}
