/*
 * Shows one of two background screens, chosen at random, when the component wakes, together with
 * one of nine hint objects. NextHint hides all nine hints before it turns on the chosen one, so it
 * can be called again later to swap the hint.
 */
using UnityEngine;

public class LoadingScreenScript : MonoBehaviour
{

    public GameObject Screen_1;
    public GameObject Screen_2;

    public GameObject Hint_1;
    public GameObject Hint_2;
    public GameObject Hint_3;
    public GameObject Hint_4;
    public GameObject Hint_5;
    public GameObject Hint_6;
    public GameObject Hint_7;
    public GameObject Hint_8;
    public GameObject Hint_9;

    void Awake()
    {
        // The integer overload leaves out the upper bound, so this is 0 or 1 and one of the two
        // branches always runs.
        int RandomScreen = Random.Range(0, 2);
        if (RandomScreen == 0)
        {
            Screen_1.SetActive(true);
            Screen_2.SetActive(false);
        }
        if (RandomScreen == 1)
        {
            Screen_1.SetActive(false);
            Screen_2.SetActive(true);
        }
        NextHint();
    }

    public void NextHint()
    {
        HintsOff();
        // Gives a value from 1 to 9 that matches the field suffixes. The field is then found by
        // its name through reflection, so every Hint field must keep the exact "Hint_" + number
        // name.
        int RandomHint = Random.Range(1, 10);
        GameObject Hint = (GameObject)this.GetType().GetField("Hint_" + RandomHint).GetValue(this);
        Hint.SetActive(true);
    }

    void HintsOff()
    {
        Hint_1.SetActive(false);
        Hint_2.SetActive(false);
        Hint_3.SetActive(false);
        Hint_4.SetActive(false);
        Hint_5.SetActive(false);
        Hint_6.SetActive(false);
        Hint_7.SetActive(false);
        Hint_8.SetActive(false);
        Hint_9.SetActive(false);
    }

}
