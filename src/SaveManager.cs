/*
 * Keeps game progress in PlayerPrefs under fixed keys and copies it between those keys and the
 * GameManager held in GM. GM is looked up only when it is unset, at the start of SaveGame or
 * LoadGame. On a fresh install LoadGame calls SaveGame, which writes the starting values and then
 * calls LoadGame again. By then the "Money" key exists, so the second pass reads the values into
 * GM and the chain stops. Both methods decide whether a save exists from the "Money" key alone.
 */
using UnityEngine;

public class SaveManager : MonoBehaviour {
private GameManager GM;
// Use this for initialization
	void Awake () {
	transform.name = "SaveManager";
	// The component outlives scene changes. A GameManager destroyed with its scene compares equal
	// to null under Unity's == overload, so the next save or load looks it up again.
	DontDestroyOnLoad (gameObject);
	}

	void CheckGameManager()
	{
		// Tries the name first and then the tag. If neither finds an active object, GM stays null
		// and callers copy no values.
		if(GameObject.Find("GameManager") != null)
		{
		GM = GameObject.Find("GameManager").GetComponent<GameManager>();
		}else if(GameObject.FindGameObjectWithTag("GameManager") != null)
		{
		GM = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
		}else{
		Debug.Log("NO GAME MANAGER FOUND, TRIED BY NAME: GameManager  AND TRIED BY TAG: GameManager");
		}
	}

	/// <summary>
	/// Current values are written only when GM is found, a save exists, and FirstSaveOveride is
	/// false. With no save yet, or with FirstSaveOveride, the default starting values below are
	/// written and then loaded back; an existing save with no GM found is left as it is.
	/// </summary>
	public void SaveGame(bool FirstSaveOveride = false)
	{
		//Make sure that Game Manager is found 
		if(GM == null){CheckGameManager();}

		 // Only this branch writes live values; each weapon flag is stored as 1 or 0.
		 if(GM != null && PlayerPrefs.HasKey("Money") && FirstSaveOveride == false)
		 {
         PlayerPrefs.SetInt("Money",GM.Money);
		 PlayerPrefs.SetInt("GoldBars",GM.GoldBars);
		 PlayerPrefs.SetInt("UnlockedSeries",GM.UnlockedSeries);
		 PlayerPrefs.SetInt("OwnedCar",GM.PM.OwnedCar);

		 PlayerPrefs.SetInt("EquippedWeapon",GM.PM.EquippedWeapon);
		 PlayerPrefs.SetInt("Weapon_2_Unlocked",GM.Weapon_2_Unlocked ? 1 : 0);
		 PlayerPrefs.SetInt("Weapon_3_Unlocked",GM.Weapon_3_Unlocked ? 1 : 0);
		 PlayerPrefs.SetInt("Weapon_4_Unlocked",GM.Weapon_4_Unlocked ? 1 : 0);
		 PlayerPrefs.SetInt("Weapon_5_Unlocked",GM.Weapon_5_Unlocked ? 1 : 0);
		 PlayerPrefs.SetInt("Weapon_6_Unlocked",GM.Weapon_6_Unlocked ? 1 : 0);
		 PlayerPrefs.SetInt("Weapon_7_Unlocked",GM.Weapon_7_Unlocked ? 1 : 0);
		 PlayerPrefs.SetInt("Weapon_8_Unlocked",GM.Weapon_8_Unlocked ? 1 : 0);
		 PlayerPrefs.SetInt("Weapon_9_Unlocked",GM.Weapon_9_Unlocked ? 1 : 0);
		 PlayerPrefs.SetInt("Weapon_10_Unlocked",GM.Weapon_10_Unlocked ? 1 : 0);
		 PlayerPrefs.SetInt("Weapon_11_Unlocked",GM.Weapon_11_Unlocked ? 1 : 0);
		 PlayerPrefs.SetInt("Weapon_12_Unlocked",GM.Weapon_12_Unlocked ? 1 : 0);

		 PlayerPrefs.SetInt("Player_SkillPoints",GM.PM.Player_SkillPoints);
		 PlayerPrefs.SetInt("Player_Aiming",GM.PM.Player_Aiming);
		 PlayerPrefs.SetInt("Player_Stamina",GM.PM.Player_Stamina);
		 PlayerPrefs.SetInt("Player_Health",GM.PM.Player_Health);
		 PlayerPrefs.SetInt("Player_Experience",GM.PM.Player_Experience);
		 PlayerPrefs.SetInt("Player_Level",GM.PM.Player_Level);

		 PlayerPrefs.SetInt("PistolAmmo",GM.PM.PistolAmmo);
		 PlayerPrefs.SetInt("RifleAmmo",GM.PM.RifleAmmo);
		 PlayerPrefs.SetInt("ShotgunAmmo",GM.PM.ShotgunAmmo);
		 PlayerPrefs.SetInt("BodyArmor",GM.PM.BodyArmor);
	    }else if(!PlayerPrefs.HasKey("Money") || FirstSaveOveride){
		// The starting state has one unlocked series, weapon 1 equipped, weapons 2 to 12 locked,
		// level 1 with 1 point in each stat, and 30, 20 and 10 pistol, rifle and shotgun ammo.
		PlayerPrefs.SetInt("Money",0);
		PlayerPrefs.SetInt("GoldBars",0);
		PlayerPrefs.SetInt("UnlockedSeries",1);
		PlayerPrefs.SetInt("OwnedCar",10);

		PlayerPrefs.SetInt("EquippedWeapon",1);
		PlayerPrefs.SetInt("Weapon_2_Unlocked",0);
		PlayerPrefs.SetInt("Weapon_3_Unlocked",0);
		PlayerPrefs.SetInt("Weapon_4_Unlocked",0);
		PlayerPrefs.SetInt("Weapon_5_Unlocked",0);
		PlayerPrefs.SetInt("Weapon_6_Unlocked",0);
		PlayerPrefs.SetInt("Weapon_7_Unlocked",0);
		PlayerPrefs.SetInt("Weapon_8_Unlocked",0);
		PlayerPrefs.SetInt("Weapon_9_Unlocked",0);
		PlayerPrefs.SetInt("Weapon_10_Unlocked",0);
		PlayerPrefs.SetInt("Weapon_11_Unlocked",0);
		PlayerPrefs.SetInt("Weapon_12_Unlocked",0);

		PlayerPrefs.SetInt("Player_SkillPoints",0);
		PlayerPrefs.SetInt("Player_Aiming",1);
		PlayerPrefs.SetInt("Player_Stamina",1);
		PlayerPrefs.SetInt("Player_Health",1);
		PlayerPrefs.SetInt("Player_Experience",0);
		PlayerPrefs.SetInt("Player_Level",1);

		PlayerPrefs.SetInt("PistolAmmo",30);
		PlayerPrefs.SetInt("RifleAmmo",20);
		PlayerPrefs.SetInt("ShotgunAmmo",10);
		PlayerPrefs.SetInt("BodyArmor",0);
		
		// Reads the values just written into GM. The key now exists, so LoadGame takes its load
		// branch and does not call SaveGame again.
		LoadGame();
		}
	}

public void LoadGame()
{
	//Make sure Game Manager is found
	if(GM == null){CheckGameManager();}

	//If there is no save, save for the first time
	if(!PlayerPrefs.HasKey("Money"))
	{
	// With no key, SaveGame writes the starting values and calls back here, and that second call
	// loads them.
	SaveGame();
	}else //Load the save
	
	if(GM != null)
	{
	GM.Money =	PlayerPrefs.GetInt("Money");
	GM.GoldBars	=	PlayerPrefs.GetInt("GoldBars");
	GM.UnlockedSeries	=	PlayerPrefs.GetInt("UnlockedSeries");
	GM.PM.OwnedCar =	PlayerPrefs.GetInt("OwnedCar");

	GM.PM.EquippedWeapon = PlayerPrefs.GetInt("EquippedWeapon");
	// Any stored value other than 1 reads as locked.
	GM.Weapon_2_Unlocked = PlayerPrefs.GetInt("Weapon_2_Unlocked") == 1;
	GM.Weapon_3_Unlocked = PlayerPrefs.GetInt("Weapon_3_Unlocked") == 1;
	GM.Weapon_4_Unlocked = PlayerPrefs.GetInt("Weapon_4_Unlocked") == 1;
	GM.Weapon_5_Unlocked = PlayerPrefs.GetInt("Weapon_5_Unlocked") == 1;
	GM.Weapon_6_Unlocked = PlayerPrefs.GetInt("Weapon_6_Unlocked") == 1;
	GM.Weapon_7_Unlocked = PlayerPrefs.GetInt("Weapon_7_Unlocked") == 1;
	GM.Weapon_8_Unlocked = PlayerPrefs.GetInt("Weapon_8_Unlocked") == 1;
	GM.Weapon_9_Unlocked = PlayerPrefs.GetInt("Weapon_9_Unlocked") == 1;
	GM.Weapon_10_Unlocked = PlayerPrefs.GetInt("Weapon_10_Unlocked") == 1;
	GM.Weapon_11_Unlocked = PlayerPrefs.GetInt("Weapon_11_Unlocked") == 1;
	GM.Weapon_12_Unlocked = PlayerPrefs.GetInt("Weapon_12_Unlocked") == 1;

	GM.PM.Player_SkillPoints = PlayerPrefs.GetInt("Player_SkillPoints");
	GM.PM.Player_Aiming	=	PlayerPrefs.GetInt("Player_Aiming");
	GM.PM.Player_Stamina = PlayerPrefs.GetInt("Player_Stamina");
	GM.PM.Player_Health	= PlayerPrefs.GetInt("Player_Health");
	GM.PM.Player_Experience	= PlayerPrefs.GetInt("Player_Experience");
	GM.PM.Player_Level = PlayerPrefs.GetInt("Player_Level");

	GM.PM.PistolAmmo = PlayerPrefs.GetInt("PistolAmmo");
	GM.PM.RifleAmmo	= PlayerPrefs.GetInt("RifleAmmo");
	GM.PM.ShotgunAmmo = PlayerPrefs.GetInt("ShotgunAmmo");
	GM.PM.BodyArmor = PlayerPrefs.GetInt("BodyArmor");
	}
}
}
