/*
 * Runs a fixed, numbered tutorial. AtTutorialStep goes up by one on each NextStep call, and each
 * value shows its own big or small text window and pointer arrows, and some values also pause the
 * game through GM.Paused. ClickWindow moves steps 1, 3, 4 and 5 on directly. An eight-second
 * coroutine moves on step 2 and the step after EnteredCar. Clicks at steps 7 and 8 set up the
 * shootout and the combat state. A click at step 9 clears GM.Tutorial, deactivates this object and
 * puts the player back on weapon 1.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TutorialScript : MonoBehaviour 
{
	
	/// <summary>
	/// The steps read and write its Paused, Tutorial, PM, CombatControls and TUT members.
	/// </summary>
	public GameManager GM;

	public GameObject SmallWindow;
	public UILabel SmallTextLabel;

	public GameObject BigWindow;
	public UILabel BigTextLabel;

    public GameObject TutorialScreenArrow;

	public GameObject JoystickArrow;
	public GameObject CarControlArrow;
	public GameObject CashArrow;
	public GameObject CombatControlsArrow;
	public GameObject CombatInterfaceArrow;
	public GameObject MissionInfoArrow;
    public GameObject EnterCarArrow;
    public GameObject StaminaArrow;
	public GameObject PauseGameButtonArrow;
    
	/// <summary>
	/// TutTextBig_N is shown in the big window at step N, for N from 1 to 9.
	/// </summary>
	private string TutTextBig_1 = "Hi, welcome to the city!\nI will explain you how things work here in this city.";
	private string TutTextBig_2 = "Lets take a walk around the city shall we?\nUse the joystick to move, but if you run too much you will run out of stamina.";
	private string TutTextBig_3 = "This shows your money and gold bars, you can buy weapons and vehicles with it.\nYou earn money by doing missions, and if you are lucky also a gold bar.";
    private string TutTextBig_4 = "If you run out of money you can always exchange gold bars for money, you can do this by pressing the button on the right of your money.";
    private string TutTextBig_5 = "The cops are lazy in this city, you can steal any vehicle you want by walking close to it and pressing the enter vehicle button.";
	private string TutTextBig_6 = "I knew it! we have been set up... some old enemies of mine are after us.\nQuickly steal a vehicle and get out of here before they get you!";
	private string TutTextBig_7 = "Ok we've lost them...\nI asked someone to follow them\nand i know where they are hiding.\nIt's time for payback! \nHere, take my weapon and get ready!";
	private string TutTextBig_8 = "This is the combat interface.\nIt shows your: \nHealth, Armor, Ammo, Clip.\nTo walk around use the left joystick.\nTo aim and look around use the right joystick.";
	private string TutTextBig_9 = "Well done, this was the tutorial.\nTo play more missions press the button on the top left and go to the missions menu.";

	/// <summary>
	/// Small texts 1 to 3 appear at step 6, in EnteredCar and at step 8, in that order.
	/// </summary>
	private string TutTextSmall_1 = "Quickly steal a vehicle!";
	private string TutTextSmall_2 = "Keep on driving until we loose them!";
	private string TutTextSmall_3 = "Take out the enemies!";
    private string TutTextSmall_4 = "This is the real estate menu.\nHere you can make money over time.";
    private string TutTextSmall_5 = "You can press a item and it will be produced when it's finished you will receive the money.";
    private string TutTextSmall_6 = "You can unlock more slots to produce more at the same time.";
    private string TutTextSmall_7 = "By unlocking better items you will be able to produce them and make more money.";
	
	/// <summary>
	/// This is 0 until StartTutorial's first NextStep makes it 1. Values above 9 match no branch,
	/// so any later NextStep call only clears the screen.
	/// </summary>
	public int AtTutorialStep = 0;
	public bool GangstersKilled;

	void Start ()
	{
	}
	
	/// <summary>
	/// Calling this again does not restart the tutorial; it moves one more step on.
	/// </summary>
	public void StartTutorial()
	{
		NextStep ();
	}
	
    /// <summary>
    /// NextStep calls this at the start of every step, so an arrow stays visible only during the
    /// steps that turn it back on.
    /// </summary>
    public void TurnOffAllArrows()
    {
        TutorialScreenArrow.SetActive (false);
        JoystickArrow.SetActive (false);
        CarControlArrow.SetActive (false);
        CashArrow.SetActive(false);
        CombatControlsArrow.SetActive (false);
        CombatInterfaceArrow.SetActive (false);
        MissionInfoArrow.SetActive (false);
        EnterCarArrow.SetActive(false);
        StaminaArrow.SetActive(false);
        PauseGameButtonArrow.SetActive (false);
    }

	public void ClickWindow()
	{
        // At any step other than 1, 3, 4 and 5, a click only hides the big window and unpauses.
        // The step and the small window stay as they are, and the sequence waits for a timer,
        // EnteredCar or another caller.
        if(AtTutorialStep == 1 || AtTutorialStep == 3 || AtTutorialStep == 4 || AtTutorialStep == 5)
		{
			NextStep ();
		}
		else
		{
            BigWindow.SetActive(false);
            GM.Paused = false;
		}
		
		// These checks see the step as it stands after the block above, so a click at step 5 moves
		// to 6 and does not enter the step 7 branch. At step 7 the big window is first hidden
		// above, then reopened by NextStep for step 8.
		if(AtTutorialStep == 7)
		{
			GM.AcceptMission_Shootout();
			GM.CombatControls.SetActive(true);
			// PM stays disabled while the step 8 combat text is showing and is enabled again by
			// the next click.
			GM.PM.enabled = false;
			NextStep();
		}
		else if(AtTutorialStep == 8)
		{
			// Every ammo type is set to 20, and weapon 7 is both switched to and recorded as
			// equipped.
			GM.PM.PistolAmmo = 20;
			GM.PM.RifleAmmo = 20;
			GM.PM.ShotgunAmmo = 20;

            GM.PM.SwitchWeapon(7);
			GM.PM.EquippedWeapon = 7;

			GM.PM.SetIdle();

			GM.PM.enabled = true;
			
			CombatInterfaceArrow.SetActive(true);
			CombatControlsArrow.SetActive(true);
		}
		else if(AtTutorialStep == 9)
		{
			// Deactivating this GameObject also stops any coroutine it is still running, such as a
			// pending TimedNextStep.
			Debug.Log("Tutorial Over!");
			GM.Tutorial = false;
			this.gameObject.SetActive(false);

			GM.PM.SwitchWeapon(1);
			GM.PM.EquippedWeapon = 1;

			GM.TUT.GangstersKilled = false;
		}
	}
	
	/// <summary>
	/// Waits the given number of seconds, then moves exactly one step on. A click in the meantime
	/// does not cancel it.
	/// </summary>
	IEnumerator TimedNextStep(float Seconds)
	{
        yield return new WaitForSeconds (Seconds);
        NextStep ();
	}
	
	/// <summary>
	/// This does not check AtTutorialStep, so at whatever step it is called, the tutorial moves one
	/// step on eight seconds later.
	/// </summary>
	public void EnteredCar()
    {
        CarControlArrow.SetActive(true);
        SmallWindow.SetActive(true);
		SmallTextLabel.text = TutTextSmall_2;
		StartCoroutine(TimedNextStep(8));
    }
	
	
	public void NextStep()
	{
		// Every step starts from a blank screen with all arrows and both windows off, so each
		// branch below only turns on what its step shows.
		TurnOffAllArrows();
		
		SmallWindow.SetActive(false);
        BigWindow.SetActive(false);

		AtTutorialStep ++;
		
		if(AtTutorialStep == 1)
		{
			BigWindow.SetActive (true);
			BigTextLabel.text = TutTextBig_1;
			GM.Paused = true;
		}
		// Step 2 leaves GM.Paused as step 1 set it, which is true, and its timer moves to step 3
		// whether or not the window was closed.
		if(AtTutorialStep == 2)
        {
			BigWindow.SetActive (true);
			BigTextLabel.text = TutTextBig_2;
			
            JoystickArrow.SetActive (true);
            StaminaArrow.SetActive (true);
			StartCoroutine (TimedNextStep (8));
		}
		if(AtTutorialStep == 3)
        {
			BigWindow.SetActive (true);
			BigTextLabel.text = TutTextBig_3;
            CashArrow.SetActive(true);
		}
        if(AtTutorialStep == 4)
        {
            BigWindow.SetActive (true);
            BigTextLabel.text = TutTextBig_4;
            CashArrow.SetActive(true);
        }
		if(AtTutorialStep == 5)
		{
			GM.Paused = true;
            BigWindow.SetActive (true);
            BigTextLabel.text = TutTextBig_5;
            EnterCarArrow.SetActive(true);
		}
		// Step 6 shows both windows. Closing the big one leaves the small prompt up until
		// EnteredCar is called.
		if(AtTutorialStep == 6)
		{
			GM.Paused = true;
		    BigWindow.SetActive (true);
		    BigTextLabel.text = TutTextBig_6;
            SmallWindow.SetActive(true);
            SmallTextLabel.text = TutTextSmall_1;
            EnterCarArrow.SetActive(true);
		}
		// Step 7 does not set the pause. Its click then starts the shootout in ClickWindow.
		if(AtTutorialStep == 7)
		{
		    BigWindow.SetActive (true);
		    BigTextLabel.text = TutTextBig_7;
		    SmallWindow.SetActive(false);
		}
		if(AtTutorialStep == 8)
		{
			GM.Paused = true;
		    BigWindow.SetActive (true);
		    BigTextLabel.text = TutTextBig_8;
		    SmallWindow.SetActive(true);
		    SmallTextLabel.text = TutTextSmall_3;
		    CombatInterfaceArrow.SetActive(true);
		}
		if(AtTutorialStep == 9)
		{
			BigWindow.SetActive (true);
			BigTextLabel.text = TutTextBig_9;
		}
	}
}
