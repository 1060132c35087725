/*
 * Shows a modal pop-up in one of four layouts, pauses the game and records an integer case that
 * decides what Accept, Decline and closing do. NewPopMenu calls ChooseLayout to point Txt, Image
 * and the three button fields at the chosen layout's objects, then fills them in. Click_Accept
 * closes the pop-up first except for cases 9 and 22, then dispatches on the case; some cases open
 * a follow-up pop-up, which overwrites AcceptCase. CloseMenuChecksALL and CloseMenuChecksCLOSE
 * then decide whether to unpause and what extra action to take.
 */
using UnityEngine;
using System.Collections;

public class PopMenu : MonoBehaviour {
	
	public GameManager GM;
	
	public bool PopOpen;
	
	public GameObject Layout_1;
	public GameObject Layout_1_txt;
	public GameObject Layout_1_Image;
	public GameObject Layout_1_AcceptButton;
	public GameObject Layout_1_DeclineButton;
	public GameObject Layout_1_ContinueButton;
	
	
	public GameObject Layout_2;
	public GameObject Layout_2_txt;
	public GameObject Layout_2_Image;
	public GameObject Layout_2_AcceptButton;
	public GameObject Layout_2_DeclineButton;
	public GameObject Layout_2_ContinueButton;
	
	public GameObject Layout_3;
	public GameObject Layout_3_txt;
	public GameObject Layout_3_Image;
	public GameObject Layout_3_AcceptButton;
	public GameObject Layout_3_DeclineButton;
	public GameObject Layout_3_ContinueButton;

    public GameObject Layout_4;
    public GameObject Layout_4_txt;

    public UILabel Layout_2_DeclineText;
    public UILabel Layout_2_AcceptText;

	
	[HideInInspector]
	public UILabel Txt;
	[HideInInspector]
	public UITexture Image;
	[HideInInspector]
	public GameObject AcceptButton;
	[HideInInspector]
	public GameObject DeclineButton;
	[HideInInspector]
	public GameObject ContinueButton;
	
	/// <summary>
	/// Set by NewPopMenu and read by every click and close handler, so a nested NewPopMenu call
	/// changes what the later checks in the same handler see.
	/// </summary>
	int AcceptCase;
	
	/// <summary>
	/// Layout outside 1 to 4 leaves every panel hidden and the button fields on their previous
	/// targets. All three buttons are enabled first, then ContinueBtn hides either Accept and
	/// Decline or Continue.
	/// </summary>
	public void NewPopMenu(int Layout,  bool ContinueBtn, int Case, string TXT, Texture2D Im = null, bool Timed = false, string DeclineText = "", string AcceptText = ""){
		PopOpen = true;
		GM.Paused = true;
		
		ChooseLayout(Layout);
		
		Txt.text = TXT;
		// A null Im clears the texture rather than keeping the previous one.
		if(Image != null){Image.mainTexture = Im;}
		AcceptCase = Case;
		
		this.gameObject.SetActive(true);
		
		AcceptButton.SetActive(true);
		DeclineButton.SetActive(true);
		ContinueButton.SetActive(true);
		
		GM.PM.TurnOffAllAnimations();
		GM.PM.TPC.m_Animator.SetBool("Idle", true);
		
		if(ContinueBtn) {
			AcceptButton.SetActive(false);
			DeclineButton.SetActive(false);
			ContinueButton.SetActive(true);
		} else {
			ContinueButton.SetActive(false);	
		}

        // Timed pop-ups close themselves through CloseMenu after four seconds.
        if(Timed) {
            StartCoroutine(TimedPopUp());
        }

        // The captions are written to layout 2's labels whatever layout is chosen; empty strings
        // fall back to "Decline" and "Accept".
        if(DeclineText != string.Empty) {
            Layout_2_DeclineText.text = DeclineText;
        } else {
            Layout_2_DeclineText.text = "Decline";
        }

        if(AcceptText != string.Empty) {
            Layout_2_AcceptText.text = AcceptText;
        } else {
            Layout_2_AcceptText.text = "Accept";
        }

        // Layout 4 undoes the pause set at the start, so play continues while it is shown.
        if(Layout == 4)
        {
            GM.Paused = false;
        }
    }
	
	/// <summary>
	/// Hides every panel, then activates one and retargets the shared fields. Layout 4 has only its
	/// own text; its image and buttons are layout 3's objects.
	/// </summary>
	public void ChooseLayout(int Layout){
		Layout_1.SetActive(false);
		Layout_2.SetActive(false);
		Layout_3.SetActive(false);
		Layout_4.SetActive(false);
		
		if(Layout == 1) {
			Txt = Layout_1_txt.GetComponent<UILabel>();
			Image = Layout_1_Image.GetComponent<UITexture>();
			AcceptButton = Layout_1_AcceptButton;
			DeclineButton = Layout_1_DeclineButton;
			ContinueButton = Layout_1_ContinueButton;
			
			Layout_1.SetActive(true);
		}
		
		if(Layout == 2) {
			Txt = Layout_2_txt.GetComponent<UILabel>();
			Image = Layout_2_Image.GetComponent<UITexture>();
			AcceptButton = Layout_2_AcceptButton;
			DeclineButton = Layout_2_DeclineButton;
			ContinueButton = Layout_2_ContinueButton;
			
			Layout_2.SetActive(true);
		}
		
		if(Layout == 3) {
			Txt = Layout_3_txt.GetComponent<UILabel>();
			Image = Layout_3_Image.GetComponent<UITexture>();
			AcceptButton = Layout_3_AcceptButton;
			DeclineButton = Layout_3_DeclineButton;
			ContinueButton = Layout_3_ContinueButton;
			
			Layout_3.SetActive(true);
		}

        if(Layout == 4)
        {
            Txt = Layout_4_txt.GetComponent<UILabel>();

            Layout_4.SetActive(true);
            Image = Layout_3_Image.GetComponent<UITexture>();
            AcceptButton = Layout_3_AcceptButton;
            DeclineButton = Layout_3_DeclineButton;
            ContinueButton = Layout_3_ContinueButton;
        }
	}

	
	public void CloseMenu() {
		GM.SM.PlayClick();
		CloseMenuNow();
		CloseMenuChecksALL();
		CloseMenuChecksCLOSE();	
	}
	
	public void CloseMenuNow() {
        StopCoroutine(TimedPopUp());
		PopOpen = false;
		
		this.gameObject.SetActive(false);
		
		//Tutorial
		if(GM.TUT.GangstersKilled && GM.Tutorial && GM.TUT.AtTutorialStep == 8) {
			GM.TUT.NextStep();	
		}
	}
	
	public void Click_Accept() {
		GM.SM.PlayClick();

        // Cases 9 and 22 record a reward and keep the pop-up open; the others close it before
        // acting, so cases 3 and 8 can reopen it with a follow-up prompt.
        if (AcceptCase != 9 && AcceptCase != 22 )
        {
            CloseMenuNow();
        }

		if(AcceptCase == 0) {
			GM.PM.AcceptEnterBuilding();
		} else if(AcceptCase == 1) {
			GM.AcceptMission_StealCar();	
		} else if(AcceptCase == 2) {
			GM.AcceptMission_Package();
		} else if(AcceptCase == 3) {
			// The follow-up uses case 6, whose accept opens the weapon menu and whose decline
			// leads to a case 7 building prompt.
			NewPopMenu(2, false, 6, "Would you like to the shop?\nIn the shop you can switch weapons, buy new weapons and ammunition", null, false, "No", "Yes");
		} else if(AcceptCase == 4) {
			GM.ShowWeaponMenu();
		} else if(AcceptCase == 5) {
			GM.ShowShopMenuTab_2();
		} else if(AcceptCase == 6) {
			GM.ShowWeaponMenu();
		} else if(AcceptCase == 7) {
			GM.AcceptMission_Shootout();	
		} else if(AcceptCase == 8) {
			// The follow-up uses case 9, handled on accept by storing the revive reward.
			NewPopMenu(2, false, 9, "You can revive your character and continue the mission by watchting an advertisement.", null, false, string.Empty, string.Empty);
		} else if(AcceptCase == 9) {
			Debug.Log("Revived");
            // The stored value separates a revive (1) from a doubled reward (2, case 22).
            PlayerPrefs.SetInt("SupersonicReward", 1);
		} else if(AcceptCase == 10) {
			GM.PM.AcceptEnterBuilding();
		}  else if(AcceptCase == 19) {
			GM.ShowShopMenuTab_1();
		} else if(AcceptCase == 20) {
			Application.OpenURL("market://details?id=" + GM.BundleIndentifier);
		} else if(AcceptCase == 21) {
			GM.PM.ExitCurrentBuilding();
			GM.PauseGame();
		} else if(AcceptCase == 22) {
            Debug.Log("Doubled Reward");
            PlayerPrefs.SetInt("SupersonicReward", 2);
        } else if(AcceptCase == 23) {
            GM.SetupMissionSerie();
        } else if(AcceptCase == 24)
        {
            Application.Quit();
        }
        else if (AcceptCase == 101) {
            GM.BuyCar(1, false);
        }
        else if (AcceptCase == 102) {
            GM.BuyCar(2, false);
        }
        else if (AcceptCase == 103) {
            GM.BuyCar(3, false);
        }
        else if (AcceptCase == 104) {
            GM.BuyCar(4, false);
        }
        else if (AcceptCase == 105) {
            GM.BuyCar(5, false);
        }
        else if (AcceptCase == 106) {
            GM.BuyCar(6, false);
        }
        else if (AcceptCase == 107) {
            GM.BuyCar(7, false);
        }
        else if (AcceptCase == 108) {
            GM.BuyCar(8, false);
        }
        else if (AcceptCase == 109) {
            GM.BuyCar(9, false);
        }
        else if (AcceptCase == 110) {
            GM.BuyCar(10, false);
        }
        else if (AcceptCase == 111) {
            GM.BuyCar(11, false);
        }
        else if (AcceptCase == 112) {
            GM.BuyCar(12, false);
        }
        else if (AcceptCase == 113) {
            GM.BuyCar(13, false);
        }
        else if (AcceptCase == 114) {
            GM.BuyCar(14, false);
        }
        else if (AcceptCase == 115) {
            GM.BuyCar(15, false);
        }

        // A branch that opened a new pop-up leaves the game paused behind it; the reward pop-up (22)
        // stays open by itself.
        if (!PopOpen || AcceptCase == 22) {
            CloseMenuChecksALL();
        }
	}
	
	/// <summary>
	/// Declining runs both close checks; CloseMenuChecksALL skips case 9, so that case unpauses
	/// explicitly here.
	/// </summary>
	public void Click_Decline() {
		GM.SM.PlayClick();
		CloseMenuNow();
		CloseMenuChecksALL();
		CloseMenuChecksCLOSE();
		
		if(AcceptCase == 9) {
			GM.Paused = false;
		}
	}
	
	/// <summary>
	/// Runs on decline and on CloseMenu, not on accept. Case 6 chains a new prompt with case 7;
	/// cases 8 and 9 fail the shootout.
	/// </summary>
	public void CloseMenuChecksCLOSE() {
		if(AcceptCase == 3) {
			GM.BuildingTakeOver = false;
		}
		if(AcceptCase == 4) {
			GM.PauseGame();
		}
		if(AcceptCase == 8 || AcceptCase == 9) {
			GM.ShootOutFailed();
			GM.PauseGame();
		}
		if(AcceptCase == 7) {
			GM.BuildingTakeOver = false;
		}
		if(AcceptCase == 6) {
			NewPopMenu(2, false, 7, "Do you want to enter the building and start the mission?");
		}
	}
	
	/// <summary>
	/// Leaves Paused unchanged for cases 4, 5 and 9. Case 22 also starts the next series mission
	/// when outside a building and a series is loaded.
	/// </summary>
	public void CloseMenuChecksALL() {
		if(AcceptCase != 4 && AcceptCase != 5 && AcceptCase != 9) {
            Debug.Log("AcceptCase: " + AcceptCase);
			GM.Paused = false;
		}
        if(AcceptCase == 22 && !GM.IsInsideBuilding && GM.CurrentMissionSerie.Length > 0) {
            GM.NextSerieMission();
        }
	}

    /// <summary>
    /// Closing through CloseMenu plays the click and runs both close checks.
    /// </summary>
    IEnumerator TimedPopUp() {
        yield return new WaitForSeconds(4.0f);
        CloseMenu();
    }
}
