/*
 * Runs one city game scene. Start loads the save, places the owned car and hides mission markers,
 * then Update and UI callbacks route input into missions, vehicles, menus and shops. Missions are
 * types 1, 2 and 3 (car theft, package, shootout), played alone or as a numbered series read by
 * reflection from MissionSettings. The Accept methods set HasMission and CurrentMissionType,
 * FinishMission or a Failed method clears them, and FinishMission advances CurrentSerieLevel.
 * Entering and leaving vehicles run as coroutines that pass the camera, controls and
 * PlayerGameObject between the character and the car.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;


/// <summary>
/// Most fields are scene references set in the inspector. Several numbered groups are looked up by
/// building the field name as a string: MissionArray_n, CarBuyPrice_n, PlayerCarGO_n and
/// ImpactArray_n. Renaming or renumbering any of them breaks those lookups at run time, not at
/// compile time.
/// </summary>
public class GameManager : MonoBehaviour {


   #region _Scripts_
    /// <summary>
    /// LoadGame runs once in Start. SaveGame(false) is called after money, skills, series progress
    /// or the owned car change.
    /// </summary>
    public SaveManager SAVE;

    public SoundManager SM;

    /// <summary>
    /// Activated and started in Start only on a launch with no saved Money key. While Tutorial is
    /// true, the mission starts, QuitMission and the real estate menu do nothing.
    /// </summary>
    public TutorialScript TUT;

    public AdmobLoadingScreen ALS;
    /// <summary>
    /// Taken from PlayerCharacter in Start, so it is null until Start has run. Almost every method
    /// here reads it.
    /// </summary>
    [HideInInspector]
    public PlayerManager PM;

    /// <summary>
    /// Holds forty series definitions. Each array lists mission types in play order: 1 is car
    /// theft, 2 is package and 3 is shootout. Series n, numbered from 1 as on the Mission_n
    /// buttons, is read from MissionArray_(n-1) by reflection in ShowMissionSerie and
    /// SetupMissionSerie.
    /// </summary>
    [System.Serializable]
    public class MissionSettings
    {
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
    }
    public MissionSettings MS;
    /// <summary>
    /// Indexed directly by the 1-based series number in ShowMissionSerie, NextSerieMission and
    /// ShowSerieCompleteMenu. Entry 0 is never read here, and series 40 needs at least 41 entries.
    /// </summary>
    public int[] MissionSerieRewards;

    /// <summary>
    /// Copied from the CarReward of the vehicle the player last stepped out of, in ExitVehicle or
    /// ExitMotorCycle. This happens just before those coroutines may call FinishMission, which pays
    /// this amount as both money and experience for a car theft.
    /// </summary>
    private int MissionCarReward = 0;

    /// <summary>
    /// Both are taken from PlayerCharacter in Start. TPC drives the character animator flags. TPU
    /// holds the walk-to-car waypoint list and its WalkingWaypoints flag.
    /// </summary>
    private ThirdPersonCharacter TPC;
    private ThirdPersonUserControl TPU;
    #endregion

    #region _Mission variables_
    /// <summary>
    /// HasMission and CurrentMissionType are set together by the Accept methods and cleared
    /// together by FinishMission and the Failed methods. The missions menu, the pause menu and the
    /// idle hint in Update all branch on HasMission.
    /// </summary>
    public bool HasMission = false;
    /// <summary>
    /// Set by AcceptMission_Shootout and cleared by the failure paths. While it is true, closing
    /// most menus leaves the mini map hidden.
    /// </summary>
    public bool IsInsideBuilding = false;
    /// <summary>
    /// Read by both exit coroutines. When it is true during a car-theft mission, stepping out of
    /// the car calls FinishMission, which sets it back to false.
    /// </summary>
    public bool CarParkedInPlace = false;
    public bool HasPackage = false;
    /// <summary>
    /// Set when the player gets into a vehicle whose CarType equals CarTypeToSteal during a theft
    /// mission. Every exit path sets it back to false.
    /// </summary>
    public bool IsDrivingMissionCar = false;
    public bool Tutorial = false;
    [HideInInspector]
    public GameObject TargetPackage;
    [HideInInspector]
    public GameObject PackageDeliverySpot;
    [HideInInspector]
    public GameObject CarDeliverySpot;
    [HideInInspector]
    public GameObject[] CarDeliverySpotArray;
    [HideInInspector]
    public GameObject[] PackageSpawnArray;
    [HideInInspector]
    public GameObject[] BuildingArray;
    /// <summary>
    /// Switches shootouts to the takeover variant. AcceptMission_Shootout then keeps whatever
    /// building PM.CurrentBuilding already holds instead of choosing one, and FinishMission pays 15
    /// instead of 30.
    /// </summary>
    public bool BuildingTakeOver = false;
    public int Money = 0;
    public int GoldBars = 0;
    /// <summary>
    /// 0 means no mission; 1, 2 and 3 are car theft, package and shootout. QuitMission,
    /// ShowMissionInfo and FinishMission dispatch on it.
    /// </summary>
    public int CurrentMissionType = 0;
    /// <summary>
    /// Highest series number the player may start. Its button is colored pressed, lower buttons are
    /// normal, and finishing exactly this series raises it by one.
    /// </summary>
    public int UnlockedSeries = 0;
    /// <summary>
    /// Chosen in StartMission_StealCar and compared with the CarType of each vehicle the player
    /// enters.
    /// </summary>
    public int CarTypeToSteal = 0;
    public int GangstersToKill = 0;
    [HideInInspector]
    public bool PistolUnlocked = true;
    [HideInInspector]
    public bool Weapon_1_Unlocked = true;
    [HideInInspector]
    public bool Weapon_2_Unlocked = false;
    [HideInInspector]
    public bool Weapon_3_Unlocked = false;
    [HideInInspector]
    public bool Weapon_4_Unlocked = false;
    [HideInInspector]
    public bool Weapon_5_Unlocked = false;
    [HideInInspector]
    public bool Weapon_6_Unlocked = false;
    [HideInInspector]
    public bool Weapon_7_Unlocked = false;
    [HideInInspector]
    public bool Weapon_8_Unlocked = false;
    [HideInInspector]
    public bool Weapon_9_Unlocked = false;
    [HideInInspector]
    public bool Weapon_10_Unlocked = false;
    [HideInInspector]
    public bool Weapon_11_Unlocked = false;
    [HideInInspector]
    public bool Weapon_12_Unlocked = false;
    /// <summary>
    /// Set to 1 by StartMissionSerie. It is copied into CurrentSerieBuildingType when
    /// SetupMissionSerie starts a series.
    /// </summary>
    [HideInInspector]
    public int BuildingType = 1;
    /// <summary>
    /// 1-based number of the series being played. It indexes MissionSerieRewards and selects
    /// MissionArray_(SerieID-1).
    /// </summary>
    [HideInInspector]
    public int SerieID = 0;
    /// <summary>
    /// These totals are shown on the series-complete menu and reset by SetupMissionSerie. The car
    /// count rises when a vehicle taken from traffic is entered while a series runs.
    /// </summary>
    [HideInInspector]
    public int TotalEnemiesKilledInSerie = 0;
    [HideInInspector]
    public int TotalCarsStolenInSerie = 0;
    /// <summary>
    /// Index into CurrentMissionSerie of the next mission to start. FinishMission increments it
    /// while a series runs. NextSerieMission compares it with the array length to choose between
    /// starting that mission and completing the series.
    /// </summary>
    public int CurrentSerieLevel = 0;
    /// <summary>
    /// Building category used for every shootout of the running series. Each shootout in one series
    /// therefore draws from the same building list.
    /// </summary>
    public int CurrentSerieBuildingType = 0;
    /// <summary>
    /// Series number of the last Mission_n button pressed. StartMissionSerie copies it into
    /// SerieID.
    /// </summary>
    public int TempMissionSerie = 0;
    /// <summary>
    /// Incremented by SpawnShootingEnemy up to 5. Drives the three wanted-level markers.
    /// </summary>
    [HideInInspector]
    public int CopsSpawned = 0;
    /// <summary>
    /// These texts are reused by ShowMissionInfo when the player reopens the brief for a mission in
    /// progress.
    /// </summary>
    string StealCarMissionInfo = "Steal this type of car and deliver it to me, once i have it you will be rewarded!";
    string PackageMissionInfo = "Hello\n\nSomeone stole my package, I need you to get it back and deliver it for me.\nOnce you have delivered the package I will reward you.";
    string ShootoutMissionInfo = "We have found a gangster hideout from another family, Can you take care of it?";



    /// <summary>
    /// Mission types of the running series. An empty array means no series. Each StartMission
    /// method checks this to choose between an offer popup and accepting at once. Failures,
    /// QuitMission and series completion reset it to empty.
    /// </summary>
    public int[] CurrentMissionSerie;


    /// <summary>
    /// Price of owned car n. BuyCar reads the field CarBuyPrice_ID through reflection, so IDs 1 to
    /// 15 are the buyable ones.
    /// </summary>
    public int CarBuyPrice_1;
    public int CarBuyPrice_2;
    public int CarBuyPrice_3;
    public int CarBuyPrice_4;
    public int CarBuyPrice_5;
    public int CarBuyPrice_6;
    public int CarBuyPrice_7;
    public int CarBuyPrice_8;
    public int CarBuyPrice_9;
    public int CarBuyPrice_10;
    public int CarBuyPrice_11;
    public int CarBuyPrice_12;
    public int CarBuyPrice_13;
    public int CarBuyPrice_14;
    public int CarBuyPrice_15;
    #endregion

    #region _UI Related_
    public UILabel MoneyLabel;
    public UILabel GoldBarLabel;
    public UILabel SkillMenuHealthLabel;
    public UILabel SkillMenuStaminaLabel;
    public UILabel SkillMenuAimingLabel;
    public UILabel SkillMenuSkillPointsLabel;
    public UILabel SkillMenuLevelLabel;
    public UILabel TempSerieReward;
    public UILabel TempSerieInfo;
    public UILabel SerieCompleteMoneyRewardLabel;
    public UILabel SerieCompleteTotalMoneyLabel;
    public UILabel SerieCompleteTotalGoldbarsLabel;
    public UILabel SerieCompleteTotalSkillpoints;
    public UILabel SerieCompleteTotalEnemiesKilled;
    public UILabel SerieCompleteTotalCarsStolen;
    public UITexture CarLogo;
    public UISprite EnterExitTexture;
    public UISprite EnterExitCombatModeTexture;
    /// <summary>
    /// Set true as each menu opens and false as it closes. PauseGame toggles it.
    /// </summary>
    public bool Paused = true;
    #endregion

    #region _GameObjects_
    /// <summary>
    /// PlayerCharacter is the walking body. PlayerCar is the owned car chosen in Start or BuyCar.
    /// PlayerGameObject is whichever object the player controls now, swapped by the enter and exit
    /// paths.
    /// </summary>
    public GameObject PlayerCharacter;
    public GameObject PlayerCar;
    public GameObject PlayerGameObject;
    /// <summary>
    /// Activated in Awake.
    /// </summary>
    public GameObject LoadingScreenLoader;
    public GameObject WalkingControls;
    public GameObject DrivingControls;
    public GameObject CombatControls;
    public GameObject MissionInfoButton;
    public GameObject MiniMap;
    public GameObject PauseMenu;
    public GameObject MissionsMenu;
    public GameObject ShopMenu;
    public GameObject WeaponsMenu;
    public GameObject SkillsMenu;
    public GameObject RealEstateMenu;
    public GameObject PauseMenuButton_MissionInfo;
    public GameObject PauseMenuButton_Missions;
    public GameObject LeveledUp;
    public GameObject RealEstateDoneMenu;
    public GameObject MoneyHolder;
    public GameObject GoldbarHolder;
    public GameObject MenuHolder;
    public GameObject MenuHolderInfo;
    public GameObject InfoBGHolder;
    public GameObject RewardBGHolder;
    public GameObject MissionSliderHolder;
    public GameObject QuitMissionButton;
    public GameObject PlaySeriesButton;
    public GameObject SerieCompleteMenu;
    public GameObject CarShopMenu;
    public GameObject WantedLevel_1;
    public GameObject WantedLevel_2;
    public GameObject WantedLevel_3;
    /// <summary>
    /// Cars placed in the scene for each owned-car ID. Start maps IDs 1 to 15 with explicit checks,
    /// and BuyCar fetches PlayerCarGO_ID by reflection.
    /// </summary>
    public GameObject PlayerCarGO_1;
    public GameObject PlayerCarGO_2;
    public GameObject PlayerCarGO_3;
    public GameObject PlayerCarGO_4;
    public GameObject PlayerCarGO_5;
    public GameObject PlayerCarGO_6;
    public GameObject PlayerCarGO_7;
    public GameObject PlayerCarGO_8;
    public GameObject PlayerCarGO_9;
    public GameObject PlayerCarGO_10;
    public GameObject PlayerCarGO_11;
    public GameObject PlayerCarGO_12;
    public GameObject PlayerCarGO_13;
    public GameObject PlayerCarGO_14;
    public GameObject PlayerCarGO_15;
    public GameObject PlayerCarGO_16;
    public GameObject PlayerCarGO_17;
    public GameObject PlayerCarGO_18;
    public GameObject PlayerCarGO_19;
    public GameObject PlayerCarSpawn;
    #endregion

    #region _Cameras_
    public Camera UICamera;
    /// <summary>
    /// One camera object carries two controllers: this RCC component, used while driving, and a
    /// GameCameraScript, used on foot. SetCamera enables one and disables the other.
    /// </summary>
    public RCCCarCamera GameCamera;
    #endregion

    #region _Controllers_
    public TrafficController TC;
    public PopMenu POPM;
    public WeaponInformation WI;
    public ArrowIndicator AI;
    public RealEstateMenu REM;
    #endregion

    public string AdmobAdCode;
    public string HouseAdsCode;
    public string SuperSonicCode;
    public string BundleIndentifier;

    /// <summary>
    /// Nine pools of particle effects, fetched as ImpactArray_Type by SpawnPooledImpactEffect. Each
    /// pool is indexed 0 to 9, so it needs at least ten entries. PooledLabelArray is indexed 0 to 3
    /// and needs at least four.
    /// </summary>
    public GameObject[] ImpactArray_1;
    public GameObject[] ImpactArray_2;
    public GameObject[] ImpactArray_3;
    public GameObject[] ImpactArray_4;
    public GameObject[] ImpactArray_5;
    public GameObject[] ImpactArray_6;
    public GameObject[] ImpactArray_7;
    public GameObject[] ImpactArray_8;
    public GameObject[] ImpactArray_9;
    public GameObject[] PooledLabelArray;

    /// <summary>
    /// Next slot to use in each pool. Starting above the wrap limit makes the first call reset the
    /// counter to 0, the same path taken after the last slot.
    /// </summary>
    int ImpactUsed_1 = 100;
    int ImpactUsed_2 = 100;
    int ImpactUsed_3 = 100;
    int ImpactUsed_4 = 100;
    int ImpactUsed_5 = 100;
    int ImpactUsed_6 = 100;
    int ImpactUsed_7 = 100;
    int ImpactUsed_8 = 100;
    int ImpactUsed_9 = 100;
    int PooledLabelUsed = 100;

    /// <summary>
    /// Seconds spent without a mission outside the tutorial. Update uses it for the hint popup, and
    /// each Accept method sets it back to 0.
    /// </summary>
    float CheckLastMissionTime = 0;

    /// <summary>
    /// Flags read by Update. PlayerMoveDown slides the character down while getting into a car.
    /// PlayerMoveUp slides it up while getting out, stopping at PlayerMoveMaxY.
    /// </summary>
    bool PlayerMoveDown = false;
    bool PlayerMoveUp = false;
    float PlayerMoveMaxY = 0;
    


    /// <summary>
    /// Shows the loading screen during Awake, so it is already visible before any Start method
    /// runs.
    /// </summary>
    void Awake()
    {
        LoadingScreenLoader.SetActive(true);
    }
    
    void Start()
    {
        transform.name = "GameManager";

        // PlayerCharacter must carry these three components and RealEstateMenu its script. Every
        // later method uses these references without checking for null.
        TPC = PlayerCharacter.GetComponent<ThirdPersonCharacter>();
        TPU = PlayerCharacter.GetComponent<ThirdPersonUserControl>();
        PM = PlayerCharacter.GetComponent<PlayerManager>();
        REM = RealEstateMenu.GetComponent<RealEstateMenu>();

        

        // A missing Money key means no save exists yet, so the tutorial starts. The check runs
        // before SAVE.LoadGame, so it sees the stored keys as they were at launch.
        if (PlayerPrefs.HasKey("Money") == false)
        {
            Debug.Log("Starting tutorial!");
            Tutorial = true;
            TUT.gameObject.SetActive(true);
            TUT.StartTutorial();
        }

        SAVE.LoadGame();
        // Runs after LoadGame so the player's values come from the loaded save.
        PM.SetPlayerVars();
        
        // The scene always starts on foot, with driving and combat controls hidden and no mission
        // button.
        WalkingControls.SetActive(true);
        DrivingControls.SetActive(false);
        CombatControls.SetActive(false);
        MissionInfoButton.SetActive(false);

        SetCamera(1);

        // FindGameObjectsWithTag returns only active objects. The arrays are therefore filled
        // while spawn points and delivery spots are still active, and those objects are
        // deactivated only afterwards. Later code reactivates single entries from these arrays.
        PackageSpawnArray = GameObject.FindGameObjectsWithTag("PackageSpawnPoint");
        CarDeliverySpotArray = GameObject.FindGameObjectsWithTag("CarDeliverySpot");
        BuildingArray = GameObject.FindGameObjectsWithTag("Building");

        for (int i = 0; i < BuildingArray.Length; i++)
        {
            Debug.Log(BuildingArray[i].name);
        }

        for (int i = 0; i < PackageSpawnArray.Length; i++)
        {
            if (PackageSpawnArray[i].activeSelf)
            {
                PackageSpawnArray[i].SetActive(false);
            }
        }

        for (int i = 0; i < CarDeliverySpotArray.Length; i++)
        {
            if (CarDeliverySpotArray[i].activeSelf)
            {
                CarDeliverySpotArray[i].SetActive(false);
            }
        }

        UpdateMoneyLabel();

        MiniMap.GetComponent<UIMiniMap>().target = PlayerCharacter.transform;

        // Maps the saved OwnedCar ID to its pre-placed car. An ID outside 1 to 15 leaves PlayerCar
        // as it was set in the inspector.
        if (PM.OwnedCar == 1)
        {
            PlayerCar = PlayerCarGO_1;
        }

        if (PM.OwnedCar == 2)
        {
            PlayerCar = PlayerCarGO_2;
        }

        if (PM.OwnedCar == 3)
        {
            PlayerCar = PlayerCarGO_3;
        }

        if (PM.OwnedCar == 4)
        {
            PlayerCar = PlayerCarGO_4;
        }

        if (PM.OwnedCar == 5)
        {
            PlayerCar = PlayerCarGO_5;
        }

        if (PM.OwnedCar == 6)
        {
            PlayerCar = PlayerCarGO_6;
        }

        if (PM.OwnedCar == 7)
        {
            PlayerCar = PlayerCarGO_7;
        }

        if (PM.OwnedCar == 8)
        {
            PlayerCar = PlayerCarGO_8;
        }

        if (PM.OwnedCar == 9)
        {
            PlayerCar = PlayerCarGO_9;
        }

        if (PM.OwnedCar == 10)
        {
            PlayerCar = PlayerCarGO_10;
        }
        if (PM.OwnedCar == 11)
        {
            PlayerCar = PlayerCarGO_11;
        }
        if (PM.OwnedCar == 12)
        {
            PlayerCar = PlayerCarGO_12;
        }
        if (PM.OwnedCar == 13)
        {
            PlayerCar = PlayerCarGO_13;
        }
        if (PM.OwnedCar == 14)
        {
            PlayerCar = PlayerCarGO_14;
        }
        if (PM.OwnedCar == 15)
        {
            PlayerCar = PlayerCarGO_15;
        }

        // Moves the chosen car onto the spawn point before activating it.
        PlayerCar.transform.position = PlayerCarSpawn.transform.position;
        PlayerCar.transform.eulerAngles = PlayerCarSpawn.transform.eulerAngles;
        
        PlayerCar.SetActive(true);
    }

    /// <summary>
    /// X toggles the weapons menu. Escape closes the popup and then every menu. An idle timer shows
    /// a hint, and the two move flags slide the character during car entry and exit.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.X))
        {
            ShowWeaponMenu();
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (POPM.PopOpen)
            {
                POPM.CloseMenu();
            }
            CloseAllMenus(0);
        }

        // Counts only with no mission and no tutorial. Example: after 300.5 idle seconds the hint
        // shows once and the count restarts from 0.
        if (HasMission == false && Tutorial == false)
        {
            CheckLastMissionTime += Time.deltaTime;

            if(CheckLastMissionTime > 300f)
            {
                CheckLastMissionTime = 0;
                POPM.NewPopMenu(4, true, 0, "Try doing missions.\nYou will make good money!", null, true);
            }
        }

        // Moves 0.01 units per frame, so the distance covered depends on the frame rate. At 60
        // frames per second, the 2.7-second window in EnterVehicle moves about 1.6 units.
        if (PlayerMoveDown)
        {
            PlayerCharacter.transform.Translate(-Vector3.up * 0.01f);
        }

        if (PlayerMoveUp)
        {
            PlayerCharacter.transform.Translate(Vector3.up * 0.01f);

            // Clamps the rise to the height recorded before the character was dropped to y = -1.
            if(PlayerCharacter.transform.position.y > PlayerMoveMaxY)
            {
                PlayerCharacter.transform.position = new Vector3(PlayerCharacter.transform.position.x, PlayerMoveMaxY, PlayerCharacter.transform.position.z);
            }
        }
    }

    /// <summary>
    /// Writes money and gold bars to their HUD labels. Callers run it after changing Money.
    /// </summary>
    public void UpdateMoneyLabel()
    {
        string MoneyText = Money.ToString();

        // Groups digits with dots for lengths 4 to 9 only, e.g. 1234 gives "1.234" and 1234567
        // gives "1.234.567" in two passes: the insert at 1 yields "1.234567", then the insert at 5
        // yields "1.234.567". Shorter or longer strings are shown unchanged.
        if (MoneyText.Length == 4)
        {
            MoneyText = MoneyText.Insert(1, ".");
        }
        else if (MoneyText.Length == 5)
        {
            MoneyText = MoneyText.Insert(2, ".");
        }
        else if (MoneyText.Length == 6)
        {
            MoneyText = MoneyText.Insert(3, ".");
        }
        else if (MoneyText.Length == 7)
        {
            MoneyText = MoneyText.Insert(1, ".");
            MoneyText = MoneyText.Insert(5, ".");
        }
        else if (MoneyText.Length == 8)
        {
            MoneyText = MoneyText.Insert(2, ".");
            MoneyText = MoneyText.Insert(6, ".");
        }
        else if (MoneyText.Length == 9)
        {
            MoneyText = MoneyText.Insert(3, ".");
            MoneyText = MoneyText.Insert(7, ".");
        }

        MoneyLabel.text = MoneyText;
        GoldBarLabel.text = GoldBars.ToString();
    }
    
    /// <summary>
    /// Mode 1 is used on foot and mode 2 while driving. Modes 3 and 4 only change which controller
    /// runs and its offsets. Any other value changes nothing.
    /// </summary>
    public void SetCamera(int Mode)
    {
        // The RCC distances are written even though that component is switched off here. The
        // character's animations are also reset to idle.
        if (Mode == 1)
        {
            GameCamera.distance = 5F;
            GameCamera.height = 2.5F;
            GameCamera.heightOffset = 1F;
            SetAnimations();
            GameCamera.enabled = false;
            GameCamera.GetComponent<GameCameraScript>().enabled = true;
            GameCamera.GetComponent<GameCameraScript>().LookAtHeightOffset = 0;
            GameCamera.GetComponent<GameCameraScript>().distanceUp = 1;
        }

        if (Mode == 2)
        {
            GameCamera.distance = 7F;
            GameCamera.height = 2.5F;
            GameCamera.heightOffset = 0F;
            GameCamera.enabled = true;
            GameCamera.GetComponent<GameCameraScript>().enabled = false;
        }

        // Changes only the on-foot script's look-at offset and height. The RCC values keep
        // whatever the last mode set.
        if (Mode == 3)
        {
            GameCamera.enabled = false;
            GameCamera.GetComponent<GameCameraScript>().enabled = true;
            GameCamera.GetComponent<GameCameraScript>().LookAtHeightOffset = -1;
            GameCamera.GetComponent<GameCameraScript>().distanceUp = 2;
        }

        if (Mode == 4)
        {
            GameCamera.distance = 3F;
            GameCamera.height = 2.5F;
            GameCamera.heightOffset = 1.5F;
            GameCamera.enabled = true;
            GameCamera.GetComponent<GameCameraScript>().enabled = false;
        }
    }

    /// <summary>
    /// Clears every animation flag before setting idle, so no previous state stays active.
    /// </summary>
    public void SetAnimations()
    {
        PM.TurnOffAllAnimations();
        PM.SetIdle();
    }

    /// <summary>
    /// Leaving combat is always allowed. Entering combat is allowed only on foot
    /// (PlayerMovementMode 1). The vehicle button is hidden while combat mode is on.
    /// </summary>
    public void EnterExitCombatMode()
    {
        if (PM.CombatMode == true)
        {
            EnterExitTexture.gameObject.SetActive(true);
            PM.ExitCombatMode();
        }
        else
        {
            if (PM.PlayerMovementMode == 1)
            {
                EnterExitTexture.gameObject.SetActive(false);
                PM.EnterCombatMode();
            }
        }
    }

    /// <summary>
    /// On foot, it picks a target in order: the owned car within 3 units, then a previously used
    /// car within 2 units, then a live traffic car within 3 units. It then walks to or enters that
    /// target. While driving, it exits only when the speed is below 0.2.
    /// </summary>
    public void EnterExitVehicle()
    {
        SM.PlayClick();
        // During the tutorial, vehicles can only be used from step 6 on.
        if (!Tutorial || TUT.AtTutorialStep >= 6)
        {   
            // Presses are ignored while an enter or exit animation plays or while the character is
            // still walking toward a car. This keeps one press from starting two entries.
            if (PM.PlayingEnterExitCarAnimation == false && !TPU.WalkingWaypoints)
            {
                if (PM.PlayerMovementMode == 1)
                {
                    if (Vector3.Distance(PlayerCar.transform.position, PlayerCharacter.transform.position) <= 3)
                    {
                        SetPlayerWaypoints(PlayerCar);
                    }
                    else
                    {
                        // Passing the list as the second argument selects the list branch of
                        // GetClosestObject, which uses a 2-unit limit instead of 3.
                        GameObject ClosestCar = GetClosestObject(null , PM.PlayerCars);
                        if (ClosestCar != null)
                        {
                            SetPlayerWaypoints(ClosestCar);
                        }
                        else
                        {
                            ClosestCar = GetClosestObject(TC.AiCars);
                            if (ClosestCar != null)
                            {
                                // A traffic car is first replaced by a drivable copy. The walk
                                // then targets that copy, stored in ReplacedCar.
                                ReplaceWithDrivableCar(ClosestCar.GetComponent<AiManager>());
                                SetPlayerWaypoints(ClosestCar.GetComponent<AiManager>().ReplacedCar);
                            }
                        }
                    }
                }
                else if (PM.PlayerMovementMode == 2)
                {
                    // The car's controller is switched off before the exit coroutine starts. A
                    // vehicle with a BikeKenzo rider model takes the motorcycle exit.
                    if (PlayerGameObject.GetComponent<RCCCarControllerV2>().speed < 0.2)
                    {
                        PlayerGameObject.GetComponent<RCCCarControllerV2>().enabled = false;

                        if (PlayerGameObject.GetComponent<PlayerCar>().BikeKenzo == null)
                        {
                            StartCoroutine(ExitVehicle());
                        }
                        else
                        {
                            StartCoroutine(ExitMotorCycle());
                        }                        
                    }
                }
            }
        }
    }

    /// <summary>
    /// Either starts the entry coroutine at once, when the character is at the driver door, or
    /// fills TPU's waypoint list with a route around the car and starts walking. The car's
    /// Waypoints child must contain objects named CWP_1, CWP_2A, CWP_2B, CWP_3A and CWP_3B.
    /// </summary>
    public void SetPlayerWaypoints(GameObject GO)
    {
        bool DidTeleport = false;

        GameObject WPSet = GO.GetComponent<PlayerCar>().Waypoints;
        // The closest door waypoint comes from the array branch of GetClosestObject, so only
        // waypoints within 3 units are considered.
        GameObject ClosestWaypoint = GetClosestObject(GO.GetComponent<PlayerCar>().CWP);


        // A name ending in 1 marks the driver-door waypoint. Being nearest to it, or within 1 unit
        // of CWP_1, starts the entry animation without walking.
        if (ClosestWaypoint.name.Substring(ClosestWaypoint.name.Length - 1, 1) == "1" || Vector3.Distance(WPSet.transform.Find("CWP_1").position, PlayerCharacter.transform.position) < 1)
        {
            //teleport player to driver door
            DidTeleport = true;

            PM.TurnOffAllAnimations();

            if (GO.GetComponent<PlayerCar>().BikeKenzo == null)
            {
                // Idle is set before the car-entry coroutine starts. Motorcycles skip this because
                // the character is hidden there.
                TPC.m_Animator.SetBool("Idle", true);

                StartCoroutine(EnterVehicle(GO));
            }
            else
            {
                StartCoroutine(EnterMotorCycle(GO));
            }
        }


        //walk around car to Close Cwp
        else if (ClosestWaypoint.name.Substring(ClosestWaypoint.name.Length - 2, 2) == "2A")
        {                        
            // Suffix 2A or 2B appends CWP_1 and that side's second waypoint. Suffixes 3A and 3B
            // also add the third waypoint of the same side, so each chain covers one side of the
            // car.
            TPU.PlayerWaypoints.Add(WPSet.transform.Find("CWP_1").gameObject);
            TPU.PlayerWaypoints.Add(WPSet.transform.Find("CWP_2A").gameObject);
        }
        else if (ClosestWaypoint.name.Substring(ClosestWaypoint.name.Length - 2, 2) == "2B")
        {
            TPU.PlayerWaypoints.Add(WPSet.transform.Find("CWP_1").gameObject);
            TPU.PlayerWaypoints.Add(WPSet.transform.Find("CWP_2B").gameObject);
        }
        
        else if (ClosestWaypoint.name.Substring(ClosestWaypoint.name.Length - 2, 2) == "3A")
        {
            TPU.PlayerWaypoints.Add(WPSet.transform.Find("CWP_1").gameObject);
            TPU.PlayerWaypoints.Add(WPSet.transform.Find("CWP_2A").gameObject);
            TPU.PlayerWaypoints.Add(WPSet.transform.Find("CWP_3A").gameObject);
        }
        else if (ClosestWaypoint.name.Substring(ClosestWaypoint.name.Length - 2, 2) == "3B")
        {
            TPU.PlayerWaypoints.Add(WPSet.transform.Find("CWP_1").gameObject);
            TPU.PlayerWaypoints.Add(WPSet.transform.Find("CWP_2B").gameObject);
            TPU.PlayerWaypoints.Add(WPSet.transform.Find("CWP_3B").gameObject);
        }
        

        else if (ClosestWaypoint.name.Substring(ClosestWaypoint.name.Length - 1, 1) == "4")
        {
            //walk around car to Close Cwp
            float DistanceTo3A = Vector3.Distance(WPSet.transform.Find("CWP_3A").position, PlayerCharacter.transform.position);
            // For the waypoint ending in 4, the side is chosen by which third waypoint is nearer.
            // Example: 2 units to CWP_3B and 5 to CWP_3A picks the B chain, and a tie picks A. The
            // 4 waypoint itself is appended last.
            float DistanceTo3B = Vector3.Distance(WPSet.transform.Find("CWP_3B").position, PlayerCharacter.transform.position);

            if (DistanceTo3B < DistanceTo3A)
            {
                TPU.PlayerWaypoints.Add(WPSet.transform.Find("CWP_1").gameObject);
                TPU.PlayerWaypoints.Add(WPSet.transform.Find("CWP_2B").gameObject);
                TPU.PlayerWaypoints.Add(WPSet.transform.Find("CWP_3B").gameObject);
            }
            else
            {
                TPU.PlayerWaypoints.Add(WPSet.transform.Find("CWP_1").gameObject);
                TPU.PlayerWaypoints.Add(WPSet.transform.Find("CWP_2A").gameObject);
                TPU.PlayerWaypoints.Add(WPSet.transform.Find("CWP_3A").gameObject);
            }
            TPU.PlayerWaypoints.Add(ClosestWaypoint);
        }

        // Every walking case sets WalkingWaypoints and the Walk animation. EnterExitVehicle
        // ignores presses until that flag is cleared.
        if (DidTeleport == false)
        {
            TPU.WalkingWaypoints = true;
            PM.TurnOffAllAnimations();
            TPC.m_Animator.SetBool("Walk", true);
            return;
        }
    }

    /// <summary>
    /// Example with UnlockedSeries 3: Mission_1 and Mission_2 are normal, Mission_3 is pressed, and
    /// Mission_4 to Mission_40 are disabled. GameObject.Find only sees active objects, so all forty
    /// buttons must be active when this runs.
    /// </summary>
    public void SetMissionIconColors()
    {
        for (int i = 1; i <= 40; i++)
        {            
            if (i == UnlockedSeries)
            {
                GameObject.Find("Mission_" + i).GetComponent<UIButton>().SetState(UIButtonColor.State.Pressed, true);
            }
            else if (i < UnlockedSeries)
            {
                GameObject.Find("Mission_" + i).GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
            }
            else
            {
                GameObject.Find("Mission_" + i).GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, true);
            }
        }
    }

    /// <summary>
    /// Fills the info and reward panels for the clicked series button and shows the play button
    /// only for unlocked series. It does not start anything.
    /// </summary>
    public void ShowMissionSerie(GameObject ButtonClicked)
    {
        int ButtonID = 0;

        // The number comes from the name's ending. "Mission_12" gives "12", which parses as 12.
        // "Mission_7" gives "_7", which fails to parse, so the last character "7" is used instead.
        string ButtonNumber = ButtonClicked.name.Substring(ButtonClicked.name.Length - 2, 2);
        
        if (int.TryParse(ButtonNumber, out ButtonID)) 
        {
            ButtonID = int.Parse(ButtonNumber);            
        }
        else
        {
            ButtonNumber = ButtonClicked.name.Substring(ButtonClicked.name.Length - 1, 1);
            ButtonID = int.Parse(ButtonNumber);
        }

        // Button n reads MissionArray_(n-1), while the reward lookup below uses n itself.
        CurrentMissionSerie = (int[])MS.GetType().GetField("MissionArray_" + (ButtonID - 1)).GetValue(MS);
        
        InfoBGHolder.SetActive(true);
        RewardBGHolder.SetActive(true);

        TempMissionSerie = ButtonID;
        TempSerieReward.text = MissionSerieRewards[ButtonID].ToString();        

        TempSerieInfo.text = string.Empty;

        // Lists up to three missions, one line each. Example: {2, 3, 1, 1} gives "Delivery.",
        // "Shootout.", "Car Robbery." and then "...". The second and third slots add an empty line
        // when missing or unknown.
        if (CurrentMissionSerie[0] == 1)
        {
            TempSerieInfo.text = TempSerieInfo.text + "Car Robbery.\n";
        }
        else if (CurrentMissionSerie.Length >= 1 && CurrentMissionSerie[0] == 2)
        {
            TempSerieInfo.text = TempSerieInfo.text + "Delivery.\n";
        }
        else if (CurrentMissionSerie.Length >= 1 && CurrentMissionSerie[0] == 3)
        {
            TempSerieInfo.text = TempSerieInfo.text + "Shootout.\n";
        }

        if (CurrentMissionSerie.Length >= 2 && CurrentMissionSerie[1] == 1)
        {
            TempSerieInfo.text = TempSerieInfo.text + "Car Robbery.\n";
        }
        else if (CurrentMissionSerie.Length >= 2 && CurrentMissionSerie[1] == 2)
        {
            TempSerieInfo.text = TempSerieInfo.text + "Delivery.\n";
        }
        else if (CurrentMissionSerie.Length >= 2 && CurrentMissionSerie[1] == 3)
        {
            TempSerieInfo.text = TempSerieInfo.text + "Shootout.\n";
        }
        else
        {
            TempSerieInfo.text = TempSerieInfo.text + "\n";
        }

        if (CurrentMissionSerie.Length >= 3 && CurrentMissionSerie[2] == 1)
        {
            TempSerieInfo.text = TempSerieInfo.text + "Car Robbery.\n";
        }
        else if (CurrentMissionSerie.Length >= 3 && CurrentMissionSerie[2] == 2)
        {
            TempSerieInfo.text = TempSerieInfo.text + "Delivery.\n";
        }
        else if (CurrentMissionSerie.Length >= 3 && CurrentMissionSerie[2] == 3)
        {
            TempSerieInfo.text = TempSerieInfo.text + "Shootout.\n";
        }
        else
        {
            TempSerieInfo.text = TempSerieInfo.text + "\n";
        }

        if (CurrentMissionSerie.Length > 3)
        {
            TempSerieInfo.text = TempSerieInfo.text + "...";
        }

        // Recolors every button first, then forces the clicked one to pressed, so the selection
        // shows even for a locked series.
        SetMissionIconColors();

        GameObject.Find("Mission_" + ButtonID).GetComponent<UIButton>().SetState(UIButtonColor.State.Pressed, true);

        //Only player button play if mission serie is unlocked
        if (ButtonID <= UnlockedSeries)
        {
            PlaySeriesButton.SetActive(true);
        }
        else
        {
            PlaySeriesButton.SetActive(false);
        }

        Debug.Log("Mission ID: " + ButtonID);
    }

    /// <summary>
    /// Closes the missions menu, copies the selected series into SerieID and offers the series in a
    /// popup, but only for unlocked series. The missions run only when SetupMissionSerie is called,
    /// which reads SerieID and BuildingType as set here.
    /// </summary>
    public void StartMissionSerie(int SD = 1 , int BT = 1)
    {
        if (MissionsMenu.activeSelf)
        {
            ShowMissionsMenu();
        }        
        
        SerieID = TempMissionSerie;
        BuildingType = 1;
        Debug.Log("BT: " + BT);
        Debug.Log("BuildingType: " + BuildingType);
        
        if (SerieID <= UnlockedSeries)
        {
            POPM.NewPopMenu(2, false, 23, "I have a serie of missions for you!\nFinish them all to receive a big reward.", null, false, "No", "Yes");
        }
    }

    /// <summary>
    /// Loads the series array for SerieID, resets the counters and starts the first mission.
    /// SerieID 1 reads MissionArray_0.
    /// </summary>
    public void SetupMissionSerie()
    {
        CurrentMissionSerie = (int[])MS.GetType().GetField("MissionArray_" + (SerieID - 1)).GetValue(MS);
        CurrentSerieLevel = 0;
        TotalEnemiesKilledInSerie = 0;
        TotalCarsStolenInSerie = 0;
        Debug.Log("BuildingType: " + BuildingType);
        // Snapshot taken once per series, so every shootout in it uses the same building category.
        CurrentSerieBuildingType = BuildingType;
        
        // The first entry decides which StartMission method runs. A value other than 1, 2 or 3
        // starts nothing.
        if (CurrentMissionSerie[0] == 1)
        {
            StartMission_StealCar();
        }
        if (CurrentMissionSerie[0] == 2)
        {
            StartMission_Package();
        }
        if (CurrentMissionSerie[0] == 3)
        {
            StartMission_Shootout();
        }
    }

    /// <summary>
    /// Called between missions of a series. It starts the mission at CurrentSerieLevel, or
    /// completes the series once the level reaches the array length. Example: with 3 missions,
    /// levels 0 to 2 start missions and level 3 completes the series.
    /// </summary>
    public void NextSerieMission()
    {        
        if (CurrentSerieLevel < CurrentMissionSerie.Length)
        {
            if (CurrentMissionSerie[CurrentSerieLevel] == 1)
            {
                StartMission_StealCar();
            }
            if (CurrentMissionSerie[CurrentSerieLevel] == 2)
            {
                StartMission_Package();
            }
            if (CurrentMissionSerie[CurrentSerieLevel] == 3)
            {
                StartMission_Shootout();
            }
            Debug.Log("Next serie Level: " + CurrentSerieLevel);
        }
        else
        {
            // Clearing the array first means later StartMission calls treat the player as outside
            // a series.
            CurrentMissionSerie = new int[0];
            CurrentSerieLevel = 0;
            CurrentSerieBuildingType = 0;
            int MoneyRewarding = MissionSerieRewards[SerieID];

            //If the serie is the same as the unlocked serie, update the unlocked series
            if (SerieID == UnlockedSeries)
            {
                Debug.Log("Serie Unlocked!");
                UnlockedSeries++;
                SAVE.SaveGame(false);                
            }

            // ShowSerieCompleteMenu pays the series reward and a skill point when it opens.
            // SerieID is left unchanged so that menu can still read the reward.
            ShowSerieCompleteMenu();
            Debug.Log("Serie Finished!");
        }
    }

    /// <summary>
    /// Chooses a car type to steal and either offers the job in a popup or, inside a series, shows
    /// the brief and accepts at once.
    /// </summary>
    public void StartMission_StealCar()
    {
        SM.PlayClick();
        if (Tutorial == false)
        {
            MissionsMenu.SetActive(false);
            // Random.Range with int bounds excludes the upper bound, so the type is 10 to 15.
            CarTypeToSteal = UnityEngine.Random.Range(10, 16);

            if (CurrentMissionSerie.Length == 0)
            {
                // The car picture is loaded by name from Resources as
                // Cars/Renders/Car_<type>_Render.
                POPM.NewPopMenu(1, false, 1, StealCarMissionInfo, (Texture2D)Instantiate(Resources.Load("Cars/Renders/Car_" + CarTypeToSteal + "_Render", typeof(Texture2D))));
            }
            else
            {
                POPM.NewPopMenu(1, true, 1, "Now i want you to steal me this kind of car!\n Once you have it deliver it to the area marked on your map.", (Texture2D)Instantiate(Resources.Load("Cars/Renders/Car_" + CarTypeToSteal + "_Render", typeof(Texture2D))), false);
                AcceptMission_StealCar();
            }

            
        }
    }

    /// <summary>
    /// Same pattern as the car theft: outside a series, it offers the job in a popup. Inside a
    /// series, it shows a brief and calls AcceptMission_Package directly.
    /// </summary>
    public void StartMission_Package()
    {
        SM.PlayClick();
        if (Tutorial == false)
        {
            MissionsMenu.SetActive(false);

            if (CurrentMissionSerie.Length == 0)
            {
                POPM.NewPopMenu(2, false, 2, PackageMissionInfo);
            }
            else
            {
                POPM.NewPopMenu(2, true, 2, "I have a package but it needs to be picked up and delivered.\nIt is a very valuable package so be carefull!");
                AcceptMission_Package();
            }
        }
    }

    /// <summary>
    /// Outside a series, it offers either the takeover text or the normal shootout text, depending
    /// on BuildingTakeOver. Inside a series, it accepts at once.
    /// </summary>
    public void StartMission_Shootout()
    {
        SM.PlayClick();
        if (Tutorial == false)
        {
            MissionsMenu.SetActive(false);

            if (CurrentMissionSerie.Length == 0)
            {
                if (BuildingTakeOver)
                {
                    POPM.NewPopMenu(2, false, 7, "This building is guarded by an enemy family.\nDo you want to attack and take over this building?", null, false, "No", "Yes");
                }
                else
                {
                    POPM.NewPopMenu(2, false, 7, ShootoutMissionInfo, null, false, "No", "Yes");
                }
            }
            else
            {
                POPM.NewPopMenu(2, true, 7, "In this building there are enemy gangsters\nYou have to take them out!", null, false, "No", "Yes");
                AcceptMission_Shootout();
            }
        }
    }

    /// <summary>
    /// Shows an ad unless ads are disabled, marks the theft mission active and lets AI refresh its
    /// target for the new mission.
    /// </summary>
    public void AcceptMission_StealCar()
    {
        ShowAdvertisement();
        Analytics.gua.sendEventHit("Missions", "Car Robbery", "Start", 0);
        
        HasMission = true;
        CheckLastMissionTime = 0;
        CurrentMissionType = 1;
        AI.CheckMission();
        MissionInfoButton.SetActive(true);
        MiniMap.SetActive(true);
    }

    public void AcceptMission_Package()
    {
        ShowAdvertisement();
        Analytics.gua.sendEventHit("Missions", "PackageDelivery", "Start", 0);
        HasMission = true;
        CheckLastMissionTime = 0;
        CurrentMissionType = 2;

        // The spawn index runs from 0 to Length - 1, and the package model from 1 to 12. The spawn
        // array must not be empty.
        int RandomSpawnPoint = UnityEngine.Random.Range(0, PackageSpawnArray.Length);
        int PackageID = UnityEngine.Random.Range(1, 13);

        GameObject TempPackage = (GameObject)Instantiate(Resources.Load("MissionItems/Packages/Package_" + PackageID, typeof(GameObject)));

        // The package is placed one unit above the spawn point. That same spawn point is
        // reactivated and stored as PackageDeliverySpot. PackageMissionFailed and FinishMission
        // deactivate it again.
        TempPackage.transform.position = PackageSpawnArray[RandomSpawnPoint].transform.position;
        TempPackage.transform.Translate(Vector3.up);
        PackageDeliverySpot = PackageSpawnArray[RandomSpawnPoint];

        PackageDeliverySpot.SetActive(true);
        TargetPackage = TempPackage;

        AI.CheckMission();

        MissionInfoButton.SetActive(true);
        MiniMap.SetActive(true);
    }

    /// <summary>
    /// Takes the player out of any car, sets health from the Health skill, chooses a building
    /// unless this is a takeover, and enters it armed, with shootout music.
    /// </summary>
    public void AcceptMission_Shootout()
    {
        ShowAdvertisement();
        Analytics.gua.sendEventHit("Missions", "Shootout", "Start", 0);

        // Leaves the car instantly, without animation and without moving the character beside it.
        if (PM.PlayerMovementMode == 2)
        {
            ExitCarNOW(false);
        }
        CheckLastMissionTime = 0;

        HasMission = true;
        IsInsideBuilding = true;
        CurrentMissionType = 3;

        // Example: Player_Health 3 gives 95 + 15 = 110.
        PM.PlayerHealth = 95 + (PM.Player_Health * 5);

        if (!BuildingTakeOver)
        {
            int RandomBuilding = 0;
            // Outside a series the category is 1 to 3. Inside a series it is the category fixed at
            // series start.
            if (CurrentMissionSerie.Length == 0)
            {
                RandomBuilding = UnityEngine.Random.Range(1, 4);
            }
            else
            {
                RandomBuilding = CurrentSerieBuildingType;
            }
            int RandomBuildingID = 0;

            List<GameObject> NightClubsList = new List<GameObject>();
            List<GameObject> MansionList = new List<GameObject>();
            List<GameObject> WarehouseList = new List<GameObject>();

            // Buildings are sorted by their BuildingScript type: 1 goes to the warehouse list, 3
            // to the night club list and 4 to the mansion list.
            for (int i = 0; i < BuildingArray.Length; i++)
            {
                if (BuildingArray[i].GetComponent<BuildingScript>().BuildingType == 1)
                {
                    WarehouseList.Add(BuildingArray[i]);
                }
                if (BuildingArray[i].GetComponent<BuildingScript>().BuildingType == 3)
                {
                    NightClubsList.Add(BuildingArray[i]);
                }
                if (BuildingArray[i].GetComponent<BuildingScript>().BuildingType == 4)
                {
                    MansionList.Add(BuildingArray[i]);
                }
            }

            // Category 1 and category 3 both pick from the warehouse list, and category 2 picks
            // from the night club list. The chosen list must not be empty.
            if (RandomBuilding == 1)
            {
                RandomBuildingID = UnityEngine.Random.Range(0, WarehouseList.Count);
                PM.CurrentBuilding = WarehouseList[RandomBuildingID].GetComponent<BuildingScript>();
            }
            if (RandomBuilding == 2)
            {
                RandomBuildingID = UnityEngine.Random.Range(0, NightClubsList.Count);
                PM.CurrentBuilding = NightClubsList[RandomBuildingID].GetComponent<BuildingScript>();
            }
            if (RandomBuilding == 3)
            {
                RandomBuildingID = UnityEngine.Random.Range(0, WarehouseList.Count);
                PM.CurrentBuilding = WarehouseList[RandomBuildingID].GetComponent<BuildingScript>();
            }

            Debug.Log("Building Type: " + RandomBuilding + " | Random building ID; " + RandomBuildingID);
        }
        
        // With a takeover, PM.CurrentBuilding must already be set, since it is used unchanged
        // here.
        PM.CurrentBuilding.EnterBuilding(true);
        MissionInfoButton.SetActive(true);
        EnterExitTexture.transform.gameObject.SetActive(false);
        PM.SwitchWeapon(PM.EquippedWeapon);
        EnterExitCombatModeTexture.gameObject.SetActive(false);

        SM.PlayMusic(3);
    }

    /// <summary>
    /// Ends a car theft without reward. Like every failure path, it also clears the series, so a
    /// failed mission ends the whole series.
    /// </summary>
    public void StealCarMissionFailed()
    {
        Analytics.gua.sendEventHit("Missions", "Car Robbery", "Failed", 0);

        HasMission = false;
        IsInsideBuilding = false;
        CurrentMissionType = 0;

        if (CarDeliverySpot != null)
        {
            CarDeliverySpot.SetActive(false);
        }

        MissionInfoButton.SetActive(false);
        PM.CanEnterExitBuilding = false;

        CurrentMissionSerie = new int[0];
        CurrentSerieLevel = 0;
        CurrentSerieBuildingType = 0;
    }

    /// <summary>
    /// Destroys the spawned package and deactivates every active spawn point, including the one
    /// used as the delivery spot.
    /// </summary>
    public void PackageMissionFailed()
    {
        Analytics.gua.sendEventHit("Missions", "PackageDelivery", "Failed", 0);

        HasMission = false;
        IsInsideBuilding = false;
        HasPackage = false;
        CurrentMissionType = 0;

        MissionInfoButton.SetActive(false);
        PM.CanEnterExitBuilding = false;

        Destroy(TargetPackage);

        CurrentMissionSerie = new int[0];
        CurrentSerieLevel = 0;
        CurrentSerieBuildingType = 0;

        for (int i = 0; i < PackageSpawnArray.Length; i++)
        {
            if (PackageSpawnArray[i].activeSelf)
            {
                PackageSpawnArray[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Leaves the building, drops the target lock and returns to the normal music.
    /// </summary>
    public void ShootOutFailed()
    {
        Analytics.gua.sendEventHit("Missions", "Shootout", "Failed", 0);

        IsInsideBuilding = false;
        PM.CanEnterExitBuilding = false;
        HasMission = false;
        PM.LockOnTarget = false;
        CurrentMissionType = 0;

        MissionInfoButton.SetActive(false);

        PM.CurrentBuilding.ExitBuilding();

        CurrentMissionSerie = new int[0];
        CurrentSerieLevel = 0;
        CurrentSerieBuildingType = 0;

        SM.PlayMusic(1);
    }

    /// <summary>
    /// Pays out according to CurrentMissionType and saves. It then clears the mission state,
    /// advances the series level and checks for a level-up. Each payout also stores its money
    /// amount under the DoubleReward key.
    /// </summary>
    public void FinishMission()
    {
        ShowAdvertisement();

        // Each finished mission adds one to the rating counter that AskForRating checks.
        PlayerPrefs.SetInt("AskForRating", (PlayerPrefs.GetInt("AskForRating") + 1));
        AskForRating();

        SM.PlayEarnedMoney();      

        if (CurrentMissionType == 1)
        {
            Analytics.gua.sendEventHit("Missions", "Car Robbery", "Finish", 20);
            if (CarDeliverySpot != null)
            {
                CarDeliverySpot.SetActive(false);
            }
            
            // The car's reward, taken when the player stepped out, is paid as money and as
            // experience of the same size.
            POPM.NewPopMenu(2, true, 22, "Nice car!\nHere is your payment!\nReward: $" + MissionCarReward + "", null, false, "Continue", "Watch video");
            PM.Player_Experience += MissionCarReward;
            SpawnPooledTextLabel(PlayerGameObject.transform.position, ("+" + MissionCarReward + "XP"), false, false);

            Money += MissionCarReward;

            PlayerPrefs.SetInt("DoubleReward", MissionCarReward);

            SAVE.SaveGame(false);
            UpdateMoneyLabel();
        }

        if (CurrentMissionType == 2)
        {
            Analytics.gua.sendEventHit("Missions", "PackageDelivery", "Finish", 20);

            PackageDeliverySpot.SetActive(false);
            HasPackage = false;

            // A value from 0 to 4, so a gold bar is added in one case out of five. The payment is
            // $15 either way.
            int RandomValue = UnityEngine.Random.Range(0, 5);

            if (RandomValue == 1)
            {
                GoldBars++;
                POPM.NewPopMenu(2, true, 22, "Good job!\nHere is your reward, we added a nice bonus to it!\nReward: $15 + 1 Goldbar", null, false, "Continue", "Watch video");
            }
            else
            {
                POPM.NewPopMenu(2, true, 22, "Good job!\nHere is the money i promised you!\nReward: $15", null, false, "Continue", "Watch video");
            }
            
            PM.Player_Experience += 15;
            SpawnPooledTextLabel(PlayerGameObject.transform.position, ("+15XP"), false, false);

            Money += 15;

            PlayerPrefs.SetInt("DoubleReward", 15);

            SAVE.SaveGame(false);
            UpdateMoneyLabel();
        }

        if (CurrentMissionType == 3)
        {
            SM.PlayMusic(1);
            Analytics.gua.sendEventHit("Missions", "Shootout", "Finish", 20);

            if (Tutorial)
            {
                TUT.GangstersKilled = true;
            }
            if (BuildingTakeOver)
            {
                POPM.NewPopMenu(2, true, 22, "Well done!\nThe building is now owned by you.\nYour real estate production has increased.\nHere is a small bonus: $15", null, false, "Continue", "Watch video");
                Money += 15;
            }
            else
            {
                POPM.NewPopMenu(2, true, 22, "Well done!\nThat will teach them a lesson!\nReward: $30", null, false, "Continue", "Watch video");
                Money += 30;
            }

            PlayerPrefs.SetInt("DoubleReward", BuildingTakeOver ? 15 : 30);

            PM.Player_Experience += 30;
            SAVE.SaveGame(false);

            PM.SwitchWeapon(0);
            PM.LockOnTarget = false;

            UpdateMoneyLabel();
            PM.TurnOffAllAnimations();

        }

        // These resets run for every type, after the per-type payout.
        CarParkedInPlace = false;
        HasMission = false;
        HasPackage = false;
        CurrentMissionType = 0;
        AI.CheckMission();
        MissionInfoButton.SetActive(false);

        // Only advances the level. The next series mission is started by NextSerieMission, not
        // from here.
        if (CurrentMissionSerie.Length > 0)
        {
            CurrentSerieLevel++;
        }
        // Example: at level 2, experience must exceed 50. LevelUp then sets experience back to 0,
        // discarding anything above the threshold.
        if (PM.Player_Experience > (PM.Player_Level * 25))
        {
            LevelUp();
        }
    }

    /// <summary>
    /// Reads the car ID from the end of the button name, using the same two-digit then one-digit
    /// rule as ShowMissionSerie. It takes the player out of any car and closes the car shop before
    /// buying.
    /// </summary>
    public void BuyCarFromList(GameObject ButtonClicked)
    {
        int CarID = 0;

        string ButtonNumber = ButtonClicked.name.Substring(ButtonClicked.name.Length - 2, 2);

        if (int.TryParse(ButtonNumber, out CarID))
        {
            CarID = int.Parse(ButtonNumber);
        }
        else
        {
            ButtonNumber = ButtonClicked.name.Substring(ButtonClicked.name.Length - 1, 1);
            CarID = int.Parse(ButtonNumber);
        }

        if (PM.PlayerMovementMode == 2)
        {
            ExitCarNOW(true);
        }

        if (CarShopMenu.activeSelf)
        {
            ShowCarShop();
        }

        BuyCar(CarID, true);
    }

    /// <summary>
    /// Charges the price of car ID if affordable, saves the new OwnedCar and swaps the active car
    /// to PlayerCarGO_ID. If the player cannot afford it, a popup offers the shop instead.
    /// </summary>
    public void BuyCar(int ID, bool FromList = false)
    {
        bool Paid = false;

        // Reflection on CarBuyPrice_ID. An ID without such a field cannot be priced.
        int MoneyToBuy = (int)GetType().GetField("CarBuyPrice_" + ID).GetValue(this);

        if (Money >= MoneyToBuy)
        {
            Money -= MoneyToBuy;
            Paid = true;
        }
        if (Paid)
        {
            PM.OwnedCar = ID;
            SAVE.SaveGame(false);

                // The old car is hidden before the new one is positioned. Its position is still
                // read below for the in-place swap.
                PlayerCar.SetActive(false);
                GameObject TempCar = (GameObject)GetType().GetField("PlayerCarGO_" + ID).GetValue(this);
                
                if (!FromList)
                {
                    // Outside the list path, the car appears at the current building's car spawn,
                    // turned 90 degrees and lifted 1.5 units. Without a spawn it appears where the
                    // old car stood. PM.CurrentBuilding must be set here.
                    if (PM.CurrentBuilding.BuildingCarSpawnPosition != null)
                    {
                        TempCar.transform.position = PM.CurrentBuilding.BuildingCarSpawnPosition.transform.position;
                        TempCar.transform.eulerAngles = PM.CurrentBuilding.BuildingCarSpawnPosition.transform.eulerAngles;
                        TempCar.transform.Rotate(0, 90, 0);
                        TempCar.transform.Translate(Vector3.up * 1.5f);
                    }
                    else 
                    {
                        TempCar.transform.position = PlayerCar.transform.position;
                        TempCar.transform.eulerAngles = PlayerCar.transform.eulerAngles;
                    }
                }
                else
                {
                    // From the list, the car appears 4 units ahead of the character and half a
                    // unit up.
                    TempCar.transform.position = PlayerCharacter.transform.position;
                    TempCar.transform.eulerAngles = PlayerCharacter.transform.eulerAngles;
                    TempCar.transform.Translate(Vector3.up * 0.5f);
                    TempCar.transform.Translate(Vector3.forward * 4f);
                }

                // When the model changes, the old car is sent back to its original position.
                // Buying the same type again leaves it where it is.
                if (PlayerCar.GetComponent<PlayerCar>().CarType != TempCar.GetComponent<PlayerCar>().CarType)
                {
                    PlayerCar.transform.position = PlayerCar.GetComponent<PlayerCar>().OriginalPosition;
                }
                
                SM.PlayBuyItem();
                PlayerCar = TempCar;
                PlayerCar.SetActive(true);

                if (Analytics.gua != null)
                {
                    Analytics.gua.sendEventHit("Buy Car", "Car " + ID, "Bought", 0);
                }
        }
        else
        {
            POPM.NewPopMenu(2, false, 5, "You do not have enough money.\nWould you like to go to the shop?", null, false, "No", "Yes");
        }
    }

    /// <summary>
    /// Clears the series, then runs the failure path for the current mission type.
    /// </summary>
    public void QuitMission()
    {
        SM.PlayClick();
        if (Tutorial == false)
        {
            CurrentMissionSerie = new int[0];
            CurrentSerieLevel = 0;
            CurrentSerieBuildingType = 0;
            
            if (CurrentMissionType == 1)
            {
                StealCarMissionFailed();
            }

            if (CurrentMissionType == 2)
            {
                PackageMissionFailed();
            }

            if (CurrentMissionType == 3)
            {
                ShootOutFailed();
            }
            // Called twice on purpose. If the missions menu is open, the first call closes it and
            // the second reopens it with HasMission now false, so it shows the series slider
            // instead of the quit button.
            ShowMissionsMenu();
            ShowMissionsMenu();
        }
    }

    /// <summary>
    /// This is a toggle. Opening it fills the summary labels, then adds the series reward and a
    /// skill point and saves. Closing it only unpauses and restores the mini map.
    /// </summary>
    public void ShowSerieCompleteMenu()
    {
        MiniMap.SetActive(false);

        if (SerieCompleteMenu.activeSelf)
        {
            Paused = false;
            SerieCompleteMenu.SetActive(false);
            if (!IsInsideBuilding && !PM.CombatMode)
            {
                MiniMap.SetActive(true);
            }
        }
        else
        {
            Paused = true;
            CloseAllMenus(0);
            SerieCompleteMenu.SetActive(true);
            // The labels are filled before the reward is added. Example: with Money 100 and reward
            // 50, the total label shows 100 and Money becomes 150.
            SerieCompleteMoneyRewardLabel.text = MissionSerieRewards[SerieID].ToString();
            SerieCompleteTotalMoneyLabel.text = Money.ToString();
            SerieCompleteTotalGoldbarsLabel.text = GoldBars.ToString();
            SerieCompleteTotalSkillpoints.text = PM.Player_SkillPoints.ToString();
            SerieCompleteTotalEnemiesKilled.text = TotalEnemiesKilledInSerie.ToString();
            SerieCompleteTotalCarsStolen.text = TotalCarsStolenInSerie.ToString();

            Money += MissionSerieRewards[SerieID];
            PM.Player_SkillPoints++;

            SAVE.SaveGame(false);
            UpdateMoneyLabel();
        }
    }

    /// <summary>
    /// Toggle. Opening it closes every other menu except the car shop (id 5) and hides the mini
    /// map.
    /// </summary>
    public void ShowCarShop()
    {
        if (CarShopMenu.activeSelf)
        {
            CarShopMenu.SetActive(false);
            Paused = false;
            if (!IsInsideBuilding && !PM.CombatMode)
            {
                MiniMap.SetActive(true);
            }
        }
        else
        {
            CloseAllMenus(5);
            MiniMap.SetActive(false);
            CarShopMenu.SetActive(true);
            Paused = true;
        }
    }

    /// <summary>
    /// Reopens the brief for the mission in progress. It does nothing when there is no mission.
    /// </summary>
    public void ShowMissionInfo()
    {
        SM.PlayClick();
        if (HasMission)
        {
            CloseAllMenus(0);

            if (CurrentMissionType == 1)
            {
                POPM.NewPopMenu(1, true, 1, StealCarMissionInfo, (Texture2D)Instantiate(Resources.Load("Cars/Renders/Car_" + CarTypeToSteal + "_Render", typeof(Texture2D))));
            }
            if (CurrentMissionType == 2)
            {
                POPM.NewPopMenu(2, true, 0, PackageMissionInfo);
            }
            if (CurrentMissionType == 3)
            {
                POPM.NewPopMenu(2, true, 0, ShootoutMissionInfo);
            }
        }
    }

    /// <summary>
    /// Toggle. Opening it shows the mission-info button when a mission runs and the missions button
    /// otherwise, and hides the other menus directly.
    /// </summary>
    public void PauseGame()
    {
        SM.PlayClick();

        if (Paused)
        {
            Paused = false;
            PauseMenu.SetActive(false);
        }
        else
        {
            Paused = true;
            PauseMenu.SetActive(true);

            if (HasMission)
            {
                PauseMenuButton_MissionInfo.SetActive(true);
                PauseMenuButton_Missions.SetActive(false);
            }
            else
            {
                PauseMenuButton_MissionInfo.SetActive(false);
                PauseMenuButton_Missions.SetActive(true);
            }

            WeaponsMenu.SetActive(false);
            RealEstateMenu.SetActive(false);
            SkillsMenu.SetActive(false);
            MissionsMenu.SetActive(false);
        }
    }

    /// <summary>
    /// Closing it re-applies the equipped weapon to the weapon information panel. The mini map
    /// comes back only outside buildings and outside combat.
    /// </summary>
    public void ShowWeaponMenu()
    {
        if (WeaponsMenu.activeSelf)
        {
            Paused = false;
            WeaponsMenu.SetActive(false);
            WI.SetWeaponInformation(PM.EquippedWeapon, true);
            if (!IsInsideBuilding && !PM.CombatMode)
            {
                MiniMap.SetActive(true);
            }
        }
        else
        {
            SM.PlayClick();
            Paused = true;
            CloseAllMenus(3);
            WeaponsMenu.SetActive(true);
            MiniMap.SetActive(false);
            
        }
    }

    public void CloseShop()
    {
        SM.PlayClick();
        Paused = false;
        ShopMenu.SetActive(false);
        ShopMenu.GetComponent<ShopScript>().Tab1.SetActive(false);
        ShopMenu.GetComponent<ShopScript>().Tab2.SetActive(false);
    }

    /// <summary>
    /// Decides by whether ShopMenu is active, not by which tab is shown. Pressing tab 1 while tab 2
    /// is open closes the shop.
    /// </summary>
    public void ShowShopMenuTab_1()
    {
        if (!ShopMenu.activeSelf)
        {
            Analytics.gua.sendEventHit("Shop", "Open", "Goldbars for real money", 25);
            SM.PlayClick();
            Paused = true;
            CloseAllMenus(7);

            ShopMenu.SetActive(true);
            ShopMenu.GetComponent<ShopScript>().Tab1.SetActive(true);
            ShopMenu.GetComponent<ShopScript>().Tab2.SetActive(false);

            MiniMap.SetActive(false);
        }
        else
        {
            Paused = false;
            ShopMenu.SetActive(false);
            ShopMenu.GetComponent<ShopScript>().Tab1.SetActive(false);
            ShopMenu.GetComponent<ShopScript>().Tab2.SetActive(false);

            if (!IsInsideBuilding)
            {
                MiniMap.SetActive(true);
            }
        }
    }

    /// <summary>
    /// The same toggle as tab 1, with tab 2 shown and the exclude id 8.
    /// </summary>
    public void ShowShopMenuTab_2()
    {
        if (!ShopMenu.activeSelf)
        {
            SM.PlayClick();
            Analytics.gua.sendEventHit("Shop", "Open", "money for goldbars", 25);
            Paused = true;
            CloseAllMenus(8);            
            ShopMenu.SetActive(true);
            ShopMenu.GetComponent<ShopScript>().Tab1.SetActive(false);
            ShopMenu.GetComponent<ShopScript>().Tab2.SetActive(true);
            MiniMap.SetActive(false);
        }
        else
        {
            Paused = false;
            ShopMenu.SetActive(false);
            ShopMenu.GetComponent<ShopScript>().Tab1.SetActive(false);
            ShopMenu.GetComponent<ShopScript>().Tab2.SetActive(false);

            if (!IsInsideBuilding)
            {
                MiniMap.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Opening it refreshes the skill labels and hides the level-up marker that LevelUp shows.
    /// </summary>
    public void ShowSkillsMenu()
    {
        if (!SkillsMenu.activeSelf)
        {
            SM.PlayClick();
            Paused = true;
            CloseAllMenus(4);
            SkillsMenu.SetActive(true);
            UpdateSkillsMenu();
            LeveledUp.SetActive(false);
        }
        else
        {
            Paused = false;
            SkillsMenu.SetActive(false);
        }
    }

    /// <summary>
    /// The info, reward, quit and slider panels are hidden first on every call. Then either the
    /// exit prompt shows, when the player is inside a building with no mission, or the menu opens
    /// or closes.
    /// </summary>
    public void ShowMissionsMenu()
    {
        InfoBGHolder.SetActive(false);
        RewardBGHolder.SetActive(false);
        QuitMissionButton.SetActive(false);
        MissionSliderHolder.SetActive(false);

        if (SerieCompleteMenu.activeSelf)
        {
            ShowSerieCompleteMenu();
        }
        
        if (IsInsideBuilding && !HasMission)
        {
            POPM.NewPopMenu(2, false, 21, "Please leave the building to choose another mission.\nWould you like to exit the building?");
        }
        else if (!MissionsMenu.activeSelf)
        {            
            SM.PlayClick();
            Paused = true;
            PauseMenu.SetActive(false);
            CloseAllMenus(6);
            MissionsMenu.SetActive(true);
            MiniMap.SetActive(false);

            // With a mission running, only the quit button is offered. Otherwise the series slider
            // is shown and recolored.
            if(HasMission)
            {
                QuitMissionButton.SetActive(true);
            }
            else
            {
                MissionSliderHolder.SetActive(true);
                SetMissionIconColors();
            }
        }
        else
        {
            Paused = false;
            MissionsMenu.SetActive(false);
            if (!IsInsideBuilding)
            {
                MiniMap.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Does nothing during the tutorial. Opening it always selects the first tab and hides the done
    /// panel.
    /// </summary>
    public void ShowRealEstateMenu()
    {
        if (Tutorial == false)
        {
            if (!RealEstateMenu.activeSelf)
            {
                SM.PlayClick();
                Analytics.gua.sendEventHit("Real Estate", "Open menu", "Opened real estate menu", 25);
                Paused = true;
                PauseMenu.SetActive(false);
                CloseAllMenus(2);
                RealEstateMenu.SetActive(true);
                RealEstateMenu.GetComponent<RealEstateMenu>().SelectTab_1();
                MiniMap.SetActive(false);

                RealEstateDoneMenu.SetActive(false);
            }
            else
            {
                Paused = false;
                RealEstateMenu.SetActive(false);
                if (!IsInsideBuilding)
                {
                    MiniMap.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// The info panel appears on the first three openings only, tracked by a stored counter: values
    /// 0, 1 and 2 show it, and after the third opening the counter is 3.
    /// </summary>
    public void ShowMenuHolder()
    {
        if(MenuHolder.activeSelf == false)
        {
            CloseAllMenus(1);
            SM.PlayClick();
            MenuHolder.SetActive(true);

            if (PlayerPrefs.GetInt("MenuHolderInfo") < 3)
            {
                PlayerPrefs.SetInt("MenuHolderInfo", PlayerPrefs.GetInt("MenuHolderInfo") + 1);
                MenuHolderInfo.SetActive(true);
            }
        }
        else
        {
            MenuHolder.SetActive(false);
            MenuHolderInfo.SetActive(false);

        }
    }

    public void ShowMoneyHolder()
    {
        if (MoneyHolder.activeSelf == false)
        {
            MoneyHolder.SetActive(true);
        }
        else
        {
            MoneyHolder.SetActive(false);

        }
    }

    public void ShowGoldbarHolder()
    {
        if (GoldbarHolder.activeSelf == false)
        {
            GoldbarHolder.SetActive(true);
        }
        else
        {
            GoldbarHolder.SetActive(false);

        }
    }

    /// <summary>
    /// Resets experience to 0, raises the level, grants two skill points and shows the level-up
    /// marker.
    /// </summary>
    public void LevelUp()
    {
        SM.PlayLevelUp();
        PM.Player_Experience = 0;
        PM.Player_Level++;
        PM.Player_SkillPoints += 2;
        SAVE.SaveGame(false);
        LeveledUp.SetActive(true);
    }

    public void UpdateSkillsMenu()
    {
        SkillMenuHealthLabel.text = PM.Player_Health.ToString();
        SkillMenuStaminaLabel.text = PM.Player_Stamina.ToString();
        SkillMenuAimingLabel.text = PM.Player_Aiming.ToString();
        SkillMenuSkillPointsLabel.text = PM.Player_SkillPoints.ToString();
        SkillMenuLevelLabel.text = PM.Player_Level.ToString();
    }

    /// <summary>
    /// Spends one skill point on Health if any are left. The labels are refreshed either way. The
    /// new value takes effect at the next shootout, through the health formula in
    /// AcceptMission_Shootout.
    /// </summary>
    public void UpgradeHealth()
    {
        SM.PlayClick();
        if (PM.Player_SkillPoints > 0)
        {
            PM.Player_SkillPoints--;
            PM.Player_Health++;
            SAVE.SaveGame(false);
        }
        UpdateSkillsMenu();
    }

    /// <summary>
    /// Same as the other upgrades, but it also calls PM.SetPlayerVars so the new stamina applies
    /// immediately.
    /// </summary>
    public void UpgradeStamina()
    {
        SM.PlayClick();
        if (PM.Player_SkillPoints > 0)
        {
            PM.Player_SkillPoints--;
            PM.Player_Stamina++;
            SAVE.SaveGame(false);
            PM.SetPlayerVars();
        }
        UpdateSkillsMenu();
    }

    
    public void UpgradeAiming()
    {
        SM.PlayClick();
        if (PM.Player_SkillPoints > 0)
        {
            PM.Player_SkillPoints--;
            PM.Player_Aiming++;
            SAVE.SaveGame(false);
        }
        UpdateSkillsMenu();
    }

    /// <summary>
    /// Closes each open menu by calling its own toggle, except the menu whose id is passed; 0
    /// closes them all. Toggles call this only while opening, with their own id, so a menu never
    /// closes itself and the calls do not recurse further.
    /// </summary>
    public void CloseAllMenus(int ExcludeMenu) /// 1 = menuholder, 2 = realestate, 3 = weapon, 4 = skills, 5 = carshop, 6 = missions, 7 = shop tab 1, 8 = shop tab 2
    {
        Debug.Log("0");
        if (MenuHolder.activeSelf && ExcludeMenu != 1)
        {
            Debug.Log("1");
            ShowMenuHolder();
        }
        if (RealEstateMenu.activeSelf && ExcludeMenu != 2)
        {
            Debug.Log("2");
            ShowRealEstateMenu();
        }
        if (WeaponsMenu.activeSelf && ExcludeMenu != 3)
        {
            Debug.Log("3");
            ShowWeaponMenu();
        }
        if (SkillsMenu.activeSelf && ExcludeMenu != 4)
        {
            Debug.Log("4");
            ShowSkillsMenu();
        }
        if (CarShopMenu.activeSelf && ExcludeMenu != 5)
        {
            Debug.Log("5");
            ShowCarShop();
        }
        if (MissionsMenu.activeSelf && ExcludeMenu != 6)
        {
            Debug.Log("6");
            ShowMissionsMenu();
        }
        if (ShopMenu.GetComponent<ShopScript>().Tab1.activeSelf && ExcludeMenu != 7)
        {
            Debug.Log("7");
            ShowShopMenuTab_1();
        }
        if (ShopMenu.GetComponent<ShopScript>().Tab2.activeSelf && ExcludeMenu != 8)
        {
            Debug.Log("8");
            ShowShopMenuTab_2();
        }
    }    

    /// <summary>
    /// Shows a floating text label from a pool of four, used in turn. Slot 0 is used after slot 3,
    /// replacing whatever label was there.
    /// </summary>
    public void SpawnPooledTextLabel(Vector3 POS, string TXT, bool ShowDollarIcon, bool FOLLOW)
    {
        if (PooledLabelUsed > 3)
        {
            PooledLabelUsed = 0;
        }

        // Projects a point 2 units above POS to the screen and shifts it to center origin.
        // Example: on a 1920x1080 screen, a screen point of (960, 540) becomes local (0, 0).
        Vector3 ScreenPoint = GameCamera.GetComponent<Camera>().WorldToScreenPoint(new Vector3(POS.x , POS.y + 2  , POS.z));

        PooledLabelArray[PooledLabelUsed].transform.localPosition = new Vector3(ScreenPoint.x  - (Screen.width / 2), ScreenPoint.y - (Screen.height / 2), 0);
        PooledLabelArray[PooledLabelUsed].GetComponent<UILabel>().text = TXT;
        PooledLabelArray[PooledLabelUsed].SetActive(true);

        if (ShowDollarIcon)
        {
            PooledLabelArray[PooledLabelUsed].GetComponent<PooledLabelScript>().DollarsIcon.SetActive(true);
        }

        PooledLabelArray[PooledLabelUsed].GetComponent<PooledLabelScript>().enabled = true;		
		PooledLabelArray[PooledLabelUsed].GetComponent<PooledLabelScript>().TargetPosition = POS;		
        PooledLabelArray[PooledLabelUsed].GetComponent<PooledLabelScript>().DoFollow = FOLLOW;

        PooledLabelUsed++;
    }

    /// <summary>
    /// Plays the next effect from pool Type, 1 to 9, at POS facing LookPOS. Each pool cycles
    /// through slots 0 to 9.
    /// </summary>
    public void SpawnPooledImpactEffect(Vector3 POS, Vector3 LookPOS, int Type)
    {
        if (ImpactUsed_1 > 9)
        {
            ImpactUsed_1 = 0;
        }
        if (ImpactUsed_2 > 9)
        {
            ImpactUsed_2 = 0;
        }
        if (ImpactUsed_3 > 9)
        {
            ImpactUsed_3 = 0;
        }
        if (ImpactUsed_4 > 9)
        {
            ImpactUsed_4 = 0;
        }
        if (ImpactUsed_5 > 9)
        {
            ImpactUsed_5 = 0;
        }
        if (ImpactUsed_6 > 9)
        {
            ImpactUsed_6 = 0;
        }
        if (ImpactUsed_7 > 9)
        {
            ImpactUsed_7 = 0;
        }
        if (ImpactUsed_8 > 9)
        {
            ImpactUsed_8 = 0;
        }
        if (ImpactUsed_9 > 9)
        {
            ImpactUsed_9 = 0;
        }

        // Reflection on ImpactArray_Type. A Type outside 1 to 9 has no such field.
        GameObject[] TempArray = (GameObject[])GetType().GetField("ImpactArray_" + Type).GetValue(this);

        if (Type == 1)
        {
            TempArray[ImpactUsed_1].transform.position = POS;
            TempArray[ImpactUsed_1].transform.LookAt(LookPOS);
            TempArray[ImpactUsed_1].GetComponent<ParticleSystem>().Play();
            ImpactUsed_1++;
        }
        if (Type == 2)
        {
            TempArray[ImpactUsed_2].transform.position = POS;
            TempArray[ImpactUsed_2].transform.LookAt(LookPOS);
            TempArray[ImpactUsed_2].GetComponent<ParticleSystem>().Play();
            ImpactUsed_2++;
        }
        if (Type == 3)
        {
            TempArray[ImpactUsed_3].transform.position = POS;
            TempArray[ImpactUsed_3].transform.LookAt(LookPOS);
            TempArray[ImpactUsed_3].GetComponent<ParticleSystem>().Play();
            ImpactUsed_3++;
        }
        if (Type == 4)
        {
            TempArray[ImpactUsed_4].transform.position = POS;
            TempArray[ImpactUsed_4].transform.LookAt(LookPOS);
            TempArray[ImpactUsed_4].GetComponent<ParticleSystem>().Play();
            ImpactUsed_4++;
        }
        if (Type == 5)
        {
            TempArray[ImpactUsed_5].transform.position = POS;
            TempArray[ImpactUsed_5].transform.LookAt(LookPOS);
            TempArray[ImpactUsed_5].GetComponent<ParticleSystem>().Play();
            ImpactUsed_5++;
        }
        if (Type == 6)
        {
            TempArray[ImpactUsed_6].transform.position = POS;
            TempArray[ImpactUsed_6].transform.LookAt(LookPOS);
            TempArray[ImpactUsed_6].GetComponent<ParticleSystem>().Play();
            ImpactUsed_6++;
        }
        if (Type == 7)
        {
            TempArray[ImpactUsed_7].transform.position = POS;
            TempArray[ImpactUsed_7].transform.LookAt(LookPOS);
            TempArray[ImpactUsed_7].GetComponent<ParticleSystem>().Play();
            ImpactUsed_7++;
        }
        if (Type == 8)
        {
            TempArray[ImpactUsed_8].transform.position = POS;
            TempArray[ImpactUsed_8].transform.LookAt(LookPOS);
            TempArray[ImpactUsed_8].GetComponent<ParticleSystem>().Play();
            ImpactUsed_8++;
        }
        if (Type == 9)
        {
            TempArray[ImpactUsed_9].transform.position = POS;
            TempArray[ImpactUsed_9].transform.LookAt(LookPOS);
            TempArray[ImpactUsed_9].GetComponent<ParticleSystem>().Play();
            ImpactUsed_9++;
        }
        
    }

    /// <summary>
    /// Returns the nearest object within a limit, or null. The array is searched when given, with a
    /// 3-unit limit and null entries skipped; otherwise the list is searched with a 2-unit limit.
    /// </summary>
    GameObject GetClosestObject(GameObject[] ObjectsArray = null, List<GameObject> ObjectsList = null)
    {
        float ClosestFloat = Mathf.Infinity;
        GameObject ClosestObject = null;

        if (ObjectsArray != null)
        {
            foreach (GameObject TempGameObject in ObjectsArray)
            {
                if (TempGameObject != null)
                {
                    // Distance is measured flat by using the object's own height for the player.
                    // Example: an object at (0, 5, 0) with the player at (2, 0, 0) is 2 units
                    // away.
                    float Distance = Vector3.Distance(TempGameObject.transform.position, new Vector3(PlayerCharacter.transform.position.x, TempGameObject.transform.position.y, PlayerCharacter.transform.position.z));

                    // Objects with an AiManager qualify only while HealthOrVehicleArmor is above
                    // 0.
                    if (TempGameObject.GetComponent<AiManager>() != null)
                    {
                        if (TempGameObject.GetComponent<AiManager>().HealthOrVehicleArmor > 0)
                        {
                            if (Distance < 3f && Distance < ClosestFloat)
                            {
                                ClosestObject = TempGameObject;
                                ClosestFloat = Distance;
                            }
                        }                        
                    }
                    else
                    {
                        if (Distance < 3f && Distance < ClosestFloat)
                        {
                            ClosestObject = TempGameObject;
                            ClosestFloat = Distance;
                        }
                    }
                }
            }
        }
        else if (ObjectsList != null)
        {
            foreach (GameObject TempGameObject in ObjectsList)
            {
                float Distance = Vector3.Distance(TempGameObject.transform.position, new Vector3(PlayerCharacter.transform.position.x, TempGameObject.transform.position.y, PlayerCharacter.transform.position.z));

                if (Distance < 2f && Distance < ClosestFloat)
                {
                    ClosestObject = TempGameObject;
                    ClosestFloat = Distance;
                }
            }
        }

        return ClosestObject;
    }

    /// <summary>
    /// Swaps a traffic car for a drivable copy of the same CarType, loaded from
    /// Cars/Car_&lt;type&gt;. It keeps the copy in PM.PlayerCars and removes the traffic car.
    /// </summary>
    public void ReplaceWithDrivableCar(AiManager AiCar)
    {        
        GameObject TargetPlayerCar = (GameObject)Instantiate(Resources.Load("Cars/Car_" + AiCar.CarType, typeof(GameObject)));
        
        TargetPlayerCar.transform.position = AiCar.GetComponent<Transform>().position;
        TargetPlayerCar.transform.eulerAngles = AiCar.GetComponent<Transform>().eulerAngles;
        // Height is forced to 1 whatever the traffic car's height was.
        TargetPlayerCar.transform.position = new Vector3(TargetPlayerCar.transform.position.x, 1, TargetPlayerCar.transform.position.z);
        
        TargetPlayerCar.GetComponent<PlayerCar>().GM = this;        
        TargetPlayerCar.GetComponent<PlayerCar>().CarType = AiCar.CarType;
        TargetPlayerCar.GetComponent<PlayerCar>().SwitchToDrivingMode(true);

        if (AiCar.BikeGuyFell)
        {
            TargetPlayerCar.GetComponent<PlayerCar>().BikeGuyFell = AiCar.BikeGuyFell;
            TargetPlayerCar.GetComponent<PlayerCar>().BikeGuy.SetActive(false);
        }

        AiCar.ReplacedCar = TargetPlayerCar;
        
        // The driving camera is pointed at the copy right away, while the character still walks to
        // it.
        GameCamera.playerCar = TargetPlayerCar.GetComponent<Transform>();
        GameCamera.playerRigid = TargetPlayerCar.GetComponent<Rigidbody>();
        
        PM.PlayerCars.Add(TargetPlayerCar);

        // The copy reuses the on-screen pedal and steering controls of the current PlayerCar,
        // which must have an RCC controller.
        RCCCarControllerV2 RCC_NEW = TargetPlayerCar.GetComponent<RCCCarControllerV2>();
        RCCCarControllerV2 RCC_OLD = PlayerCar.GetComponent<RCCCarControllerV2>();

        RCC_NEW.gasPedal = RCC_OLD.gasPedal;
        RCC_NEW.brakePedal = RCC_OLD.brakePedal;
        RCC_NEW.leftArrow = RCC_OLD.leftArrow;
        RCC_NEW.rightArrow = RCC_OLD.rightArrow;
        RCC_NEW.handbrakeGui = RCC_OLD.handbrakeGui;

        RCC_NEW.enabled = false;
        // Keeps at most two stored copies. Adding a third destroys the oldest.
        if (PM.PlayerCars.Count >= 3)
        {
            Destroy(PM.PlayerCars[0]);
            PM.PlayerCars.RemoveAt(0);
        }
        AiCar.DisableAiSwitch(false);
        AiCar.CrashedOrStopped = true;

        // A moving traffic car is only deactivated, while a parked or idle one is destroyed.
        if (!AiCar.ParkedOrIdle)
        {
            AiCar.gameObject.SetActive(false);
        }
        else
        {
            Destroy(AiCar.gameObject);            
        }
        AiCar.enabled = false;
    }

    /// <summary>
    /// Spawns one police enemy at a random spot up to 20 units around the player, at the player's
    /// height, with at most five in total. Example: two spawned turn on wanted markers 1 and 2.
    /// </summary>
    public void SpawnShootingEnemy()
    {
        if (CopsSpawned < 5)
        {
            GameObject NewCop = (GameObject)Instantiate(Resources.Load("Gangsters/Police_1", typeof(GameObject)));
            NewCop.GetComponent<AiEnemy>().GM = this;
            NewCop.transform.position = PlayerGameObject.transform.position;
            NewCop.transform.position = NewCop.transform.position + UnityEngine.Random.insideUnitSphere * 20;
            NewCop.transform.position = new Vector3(NewCop.transform.position.x, PlayerGameObject.transform.position.y, NewCop.transform.position.z);
            CopsSpawned++;
            WantedLevel_1.SetActive(false);
            WantedLevel_2.SetActive(false);
            WantedLevel_3.SetActive(false);

            if (CopsSpawned >= 1)
            {
                WantedLevel_1.SetActive(true);
            }
            if (CopsSpawned >= 2)
            {
                WantedLevel_2.SetActive(true);
            }
            if (CopsSpawned >= 3)
            {
                WantedLevel_3.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Hides the walking body and shows the rider on the bike. It plays a takeover animation when a
    /// rider is still seated and a mount animation otherwise. It then hands camera, controls and
    /// PlayerGameObject to the bike.
    /// </summary>
    IEnumerator EnterMotorCycle(GameObject GO)
    {
        Debug.Log("Enter Motorcycle ENUM");
        EnterExitCombatModeTexture.gameObject.SetActive(false);
        // When given the traffic object, it switches to the drivable copy made earlier and counts
        // the theft if a series runs.
        if (GO.GetComponent<PlayerCar>() == null)
        {
            GO = GO.GetComponent<AiManager>().ReplacedCar;

            if (CurrentMissionSerie.Length > 0)
            {
                TotalCarsStolenInSerie++;
            }
        }

        GameCamera.FollowPlayer = false;
        PM.TurnOffAllAnimations();

        PlayerCharacter.SetActive(false);
        GO.GetComponent<PlayerCar>().BikeKenzo.SetActive(true);
        
        // CarType 16 to 19 select the animation names. Each flag is held true for 0.5 seconds,
        // then cleared so the animation does not repeat.
        if (GO.GetComponent<PlayerCar>().BikeGuy.activeSelf && GO.GetComponent<PlayerCar>().BikeGuyFell == false)
        {
            if(GO.GetComponent<PlayerCar>().CarType == 16)
            {
                GO.GetComponent<PlayerCar>().BikeKenzo.GetComponent<Animator>().SetBool("HarleyTakeOver", true);
            }
            if(GO.GetComponent<PlayerCar>().CarType == 17)
            {
                GO.GetComponent<PlayerCar>().BikeKenzo.GetComponent<Animator>().SetBool("ScooterTakeOver", true);
            }
            if(GO.GetComponent<PlayerCar>().CarType == 18)
            {
                GO.GetComponent<PlayerCar>().BikeKenzo.GetComponent<Animator>().SetBool("SportBikeTakeOver", true);
            }
            if(GO.GetComponent<PlayerCar>().CarType == 19)
            {
                GO.GetComponent<PlayerCar>().BikeKenzo.GetComponent<Animator>().SetBool("DirtBikeTakeOver", true);
            }
            GO.GetComponent<PlayerCar>().BikeGuy.GetComponent<Animator>().SetBool("Fall", true);
            yield return new WaitForSeconds(0.5f);
            if (GO.GetComponent<PlayerCar>().CarType == 16)
            {
                GO.GetComponent<PlayerCar>().BikeKenzo.GetComponent<Animator>().SetBool("HarleyTakeOver", false);
            }
            if (GO.GetComponent<PlayerCar>().CarType == 17)
            {
                GO.GetComponent<PlayerCar>().BikeKenzo.GetComponent<Animator>().SetBool("ScooterTakeOver", false);
            }
            if (GO.GetComponent<PlayerCar>().CarType == 18)
            {
                GO.GetComponent<PlayerCar>().BikeKenzo.GetComponent<Animator>().SetBool("SportBikeTakeOver", false);
            }
            if (GO.GetComponent<PlayerCar>().CarType == 19)
            {
                GO.GetComponent<PlayerCar>().BikeKenzo.GetComponent<Animator>().SetBool("DirtBikeTakeOver", false);
            }
            GO.GetComponent<PlayerCar>().BikeGuy.GetComponent<Animator>().SetBool("Fall", false);
        }

        else
        {
            if (GO.GetComponent<PlayerCar>().CarType == 16)
            {
                GO.GetComponent<PlayerCar>().BikeKenzo.GetComponent<Animator>().SetBool("HarleyMount", true);
            }
            if (GO.GetComponent<PlayerCar>().CarType == 17)
            {
                GO.GetComponent<PlayerCar>().BikeKenzo.GetComponent<Animator>().SetBool("ScooterMount", true);
            }
            if (GO.GetComponent<PlayerCar>().CarType == 18)
            {
                GO.GetComponent<PlayerCar>().BikeKenzo.GetComponent<Animator>().SetBool("SportBikeMount", true);
            }
            if (GO.GetComponent<PlayerCar>().CarType == 19)
            {
                GO.GetComponent<PlayerCar>().BikeKenzo.GetComponent<Animator>().SetBool("DirtBikeMount", true);
            }
            yield return new WaitForSeconds(0.5f);
            if (GO.GetComponent<PlayerCar>().CarType == 16)
            {
                GO.GetComponent<PlayerCar>().BikeKenzo.GetComponent<Animator>().SetBool("HarleyMount", false);
            }
            if (GO.GetComponent<PlayerCar>().CarType == 17)
            {
                GO.GetComponent<PlayerCar>().BikeKenzo.GetComponent<Animator>().SetBool("ScooterMount", false);
            }
            if (GO.GetComponent<PlayerCar>().CarType == 18)
            {
                GO.GetComponent<PlayerCar>().BikeKenzo.GetComponent<Animator>().SetBool("SportBikeMount", false);
            }
            if (GO.GetComponent<PlayerCar>().CarType == 19)
            {
                GO.GetComponent<PlayerCar>().BikeKenzo.GetComponent<Animator>().SetBool("DirtBikeMount", false);
            }
        }
        
        GameCamera.playerCar = GO.GetComponent<Transform>();
        GameCamera.playerRigid = GO.GetComponent<Rigidbody>();
        SetCamera(2);
        // Waits one more second in driving camera before hiding the original rider and enabling
        // driving controls.
        yield return new WaitForSeconds(1);        

        GO.GetComponent<PlayerCar>().BikeGuy.SetActive(false);

        PlayerCharacter.transform.parent = null;
        PM.PlayerMovementMode = 2;
        PlayerGameObject = GO;     

        WalkingControls.SetActive(false);
        DrivingControls.SetActive(true);
        
        if (GO.GetComponent<PlayerCar>() != null)
        {
            GO.GetComponent<PlayerCar>().SwitchToDrivingMode(true);
        }

        if (Tutorial && TUT.AtTutorialStep == 6)
        {
            TUT.EnteredCar();
        }

        // Stepping onto the wanted type during a theft mission picks a random delivery spot and
        // shows it. The delivery spot array must not be empty.
        if (CurrentMissionType == 1 && CarTypeToSteal == PlayerGameObject.GetComponent<PlayerCar>().CarType)
        {
            IsDrivingMissionCar = true;
            POPM.NewPopMenu(2, true, 0, "Well done!\nYou got the vehicle i want.\nNow drive it to the delivery area to get paid!");
            CarDeliverySpot = CarDeliverySpotArray[UnityEngine.Random.Range(0, CarDeliverySpotArray.Length)];
            CarDeliverySpot.SetActive(true);
        }

        MiniMap.GetComponent<UIMiniMap>().target = PlayerGameObject.transform;
    }

    /// <summary>
    /// Switches to walking controls at once, plays the dismount for 0.5 seconds plus a one-second
    /// wait, then puts the character beside the bike and returns the camera and control to it.
    /// </summary>
    IEnumerator ExitMotorCycle()
    {
        Debug.Log("Exit Vehicle ENUM");
        PM.PlayerMovementMode = 1;
        WalkingControls.SetActive(true);
        DrivingControls.SetActive(false);

        if (PlayerGameObject.GetComponent<PlayerCar>().CarType == 16)
        {
            PlayerGameObject.GetComponent<PlayerCar>().BikeKenzo.GetComponent<Animator>().SetBool("HarleyMountReverse", true);
        }
        if (PlayerGameObject.GetComponent<PlayerCar>().CarType == 17)
        {
            PlayerGameObject.GetComponent<PlayerCar>().BikeKenzo.GetComponent<Animator>().SetBool("ScooterMountReverse", true);
        }
        if (PlayerGameObject.GetComponent<PlayerCar>().CarType == 18)
        {
            PlayerGameObject.GetComponent<PlayerCar>().BikeKenzo.GetComponent<Animator>().SetBool("SportBikeMountReverse", true);
        }
        if (PlayerGameObject.GetComponent<PlayerCar>().CarType == 19)
        {
            PlayerGameObject.GetComponent<PlayerCar>().BikeKenzo.GetComponent<Animator>().SetBool("DirtBikeMountReverse", true);
        }

        yield return new WaitForSeconds(0.5f);

        if (PlayerGameObject.GetComponent<PlayerCar>().CarType == 16)
        {
            PlayerGameObject.GetComponent<PlayerCar>().BikeKenzo.GetComponent<Animator>().SetBool("HarleyMountReverse", false);
        }
        if (PlayerGameObject.GetComponent<PlayerCar>().CarType == 17)
        {
            PlayerGameObject.GetComponent<PlayerCar>().BikeKenzo.GetComponent<Animator>().SetBool("ScooterMountReverse", false);
        }
        if (PlayerGameObject.GetComponent<PlayerCar>().CarType == 18)
        {
            PlayerGameObject.GetComponent<PlayerCar>().BikeKenzo.GetComponent<Animator>().SetBool("SportBikeMountReverse", false);
        }
        if (PlayerGameObject.GetComponent<PlayerCar>().CarType == 19)
        {
            PlayerGameObject.GetComponent<PlayerCar>().BikeKenzo.GetComponent<Animator>().SetBool("DirtBikeMountReverse", false);
        }

        yield return new WaitForSeconds(1);

        PlayerGameObject.GetComponent<PlayerCar>().BikeKenzo.SetActive(false);
        
        PlayerCharacter.SetActive(true);
        // The character is placed 1 unit left of the bike and 0.597 below its origin, then turned
        // 90 degrees.
        PlayerCharacter.transform.position = PlayerGameObject.transform.position;
        PlayerCharacter.transform.rotation = Quaternion.Euler(0, PlayerGameObject.transform.eulerAngles.y, 0);
        PlayerCharacter.transform.Translate(Vector3.left * 1f);
        PlayerCharacter.transform.Translate(Vector3.up * -0.597f);
        PlayerCharacter.transform.rotation = Quaternion.Euler(0, PlayerGameObject.transform.eulerAngles.y + 90, 0);

        MissionCarReward = PlayerGameObject.GetComponent<PlayerCar>().CarReward;

        // Records the height and drops the character to y = -1, then leaves the height to
        // PM.SetCorrectYPosition.
        PlayerMoveMaxY = PlayerCharacter.transform.position.y;
        PlayerCharacter.transform.position = new Vector3(PlayerCharacter.transform.position.x, -1, PlayerCharacter.transform.position.z);
        
        GameCamera.playerCar = PlayerCharacter.GetComponent<Transform>();
        GameCamera.playerRigid = PlayerCharacter.GetComponent<Rigidbody>();
        
        SetCamera(1);        
        
        PlayerGameObject.GetComponent<RCCCarControllerV2>().enabled = false;
        PlayerGameObject.GetComponent<RCCCarCameraConfig>().enabled = false;
        PlayerGameObject.GetComponent<PlayerCar>().enabled = false;
        PM.SetCorrectYPosition();
        GameCamera.FollowPlayer = true;

        IsDrivingMissionCar = false;
        PlayerGameObject = PlayerCharacter;

        EnterExitCombatModeTexture.gameObject.SetActive(true);

        // Runs only after PlayerGameObject is back on the character, so FinishMission reads the
        // state on foot.
        if (CurrentMissionType == 1 && CarParkedInPlace)
        {
            FinishMission();
        }

        MiniMap.GetComponent<UIMiniMap>().target = PlayerCharacter.transform;
    }

    /// <summary>
    /// Plays the car entry. It opens the door, parents the character to the car for 2.7 seconds,
    /// then slides it down for 2.7 more. After that it hands controls, camera and PlayerGameObject
    /// to the car and hides the character.
    /// </summary>
    IEnumerator EnterVehicle(GameObject GO)
    {
        Debug.Log("Enter Vehicle ENUM");

        if(GO.GetComponent<PlayerCar>().CarLogo != null)
        {
            StartCoroutine(ShowCarLogo(GO.GetComponent<PlayerCar>().CarLogo));
        }

        EnterExitCombatModeTexture.gameObject.SetActive(false);
        // A traffic object is replaced by its drivable copy. A theft during a series is counted,
        // and car types up to 9 pay $25 on the spot.
        if (GO.GetComponent<PlayerCar>() == null)
        {
            GO = GO.GetComponent<AiManager>().ReplacedCar;

            if (CurrentMissionSerie.Length > 0)
            {
                TotalCarsStolenInSerie++;
            }

            if (GO.GetComponent<AiManager>().CarType <= 9) 
            {
                SpawnPooledTextLabel(PlayerGameObject.transform.position, "$25", true, false);
                Money += 25;
                UpdateMoneyLabel();
                SAVE.SaveGame(false);
            }
        }

        GO.GetComponent<PlayerCar>().SwitchToMergedModel(false);
        GameCamera.FollowPlayer = false;        
        PM.PlayingEnterExitCarAnimation = true;
        PM.TurnOffAllAnimations();
        TPC.m_Animator.SetBool("EnterCar", true);        

        GO.GetComponent<PlayerCar>().CarDoor.GetComponent<OpenCarDoor>().StartAnimation = true;
        // Starts the animation 2 units left of the car and 0.597 below its origin, facing the
        // door.
        PlayerCharacter.transform.position = GO.transform.position;
        PlayerCharacter.transform.rotation = Quaternion.Euler(0, GO.transform.eulerAngles.y, 0);
        PlayerCharacter.transform.Translate(Vector3.left * 2f);
        PlayerCharacter.transform.Translate(Vector3.up * -0.597f);
        PlayerCharacter.transform.rotation = Quaternion.Euler(0, GO.transform.eulerAngles.y + 90, 0);
        // Parenting keeps the character attached if the car moves during the animation. It is
        // undone once the animation ends.
        PlayerCharacter.transform.parent = GO.transform;
        
        GameCamera.playerCar = GO.GetComponent<Transform>();
        GameCamera.playerRigid = GO.GetComponent<Rigidbody>();
        SetCamera(2);
        SM.PlayEnterCar();
        yield return new WaitForSeconds(2.7f);

        PlayerMoveDown = true;
        yield return new WaitForSeconds(2.7f);
        PlayerMoveDown = false;

        PlayerCharacter.transform.parent = null;
        PM.PlayingEnterExitCarAnimation = false;
        TPC.m_Animator.SetBool("EnterCar", false);

        GO.GetComponent<PlayerCar>().SwitchToMergedModel(true);
        PM.PlayerMovementMode = 2;
        PlayerGameObject = GO;

        WalkingControls.SetActive(false);
        DrivingControls.SetActive(true);
                
        if (GO.GetComponent<PlayerCar>() != null)
        {
            GO.GetComponent<PlayerCar>().SwitchToDrivingMode(true);
        }
        
        // The walking body is hidden only after the car has taken over control.
        PlayerCharacter.SetActive(false);

        if(Tutorial && TUT.AtTutorialStep == 6)
        {
            TUT.EnteredCar();
        }

        if (CurrentMissionType == 1 && CarTypeToSteal == PlayerGameObject.GetComponent<PlayerCar>().CarType)
        {
            IsDrivingMissionCar = true;
            POPM.NewPopMenu(2, true, 0, "Well done!\nYou got the car i want.\nNow drive it to the delivery area to get paid!");
            CarDeliverySpot = CarDeliverySpotArray[UnityEngine.Random.Range(0, CarDeliverySpotArray.Length)];            
            CarDeliverySpot.SetActive(true);
        }

        MiniMap.GetComponent<UIMiniMap>().target = PlayerGameObject.transform;
    }

    /// <summary>
    /// Shows the character beside the car first, with walking controls on. It plays the exit
    /// animation, waits 2.5 seconds and then lets Update raise the character for 2.9 seconds. After
    /// that it returns the camera and control to it.
    /// </summary>
    IEnumerator ExitVehicle()
    {
        Debug.Log("Exit Vehicle ENUM");
        PM.PlayerMovementMode = 1;
        WalkingControls.SetActive(true);
        DrivingControls.SetActive(false);

        PlayerCharacter.SetActive(true);
        PlayerCharacter.transform.position = PlayerGameObject.transform.position;
        PlayerCharacter.transform.rotation = Quaternion.Euler(0, PlayerGameObject.transform.eulerAngles.y, 0);
        PlayerCharacter.transform.Translate(Vector3.left * 2f);
        PlayerCharacter.transform.Translate(Vector3.up * -0.597f);
        PlayerCharacter.transform.rotation = Quaternion.Euler(0, PlayerGameObject.transform.eulerAngles.y + 90, 0);        

        // The split model is shown during the animation and the merged one restored after, on the
        // car the player leaves.
        PlayerGameObject.GetComponent<PlayerCar>().SwitchToMergedModel(false);

        PM.PlayingEnterExitCarAnimation = true;
        PM.TurnOffAllAnimations();
        TPC.m_Animator.SetBool("ExitCar", true);

        PlayerGameObject.GetComponent<PlayerCar>().CarDoor.GetComponent<OpenCarDoor>().StartAnimation = true;
        MissionCarReward = PlayerGameObject.GetComponent<PlayerCar>().CarReward;

        SM.PlayEnterCar();

        // The height is recorded and the character is dropped to y = -1. Update then raises it
        // 0.01 per frame while PlayerMoveUp is set, capped at this recorded height.
        PlayerMoveMaxY = PlayerCharacter.transform.position.y;
        PlayerCharacter.transform.position = new Vector3(PlayerCharacter.transform.position.x, -1, PlayerCharacter.transform.position.z);


        yield return new WaitForSeconds(2.5f);

        PlayerMoveUp = true;
        yield return new WaitForSeconds(2.9f);
        PlayerMoveUp = false;

        PM.PlayingEnterExitCarAnimation = false;
        TPC.m_Animator.SetBool("ExitCar", false);

        // The car's controller, camera config and PlayerCar script are switched off, so the parked
        // car stops reacting to input.
        PlayerGameObject.GetComponent<PlayerCar>().SwitchToMergedModel(true);

        GameCamera.playerCar = PlayerCharacter.GetComponent<Transform>();
        GameCamera.playerRigid = PlayerCharacter.GetComponent<Rigidbody>();
        SetCamera(1);
                
        PlayerGameObject.GetComponent<RCCCarControllerV2>().enabled = false;
        PlayerGameObject.GetComponent<RCCCarCameraConfig>().enabled = false;
        PlayerGameObject.GetComponent<PlayerCar>().enabled = false;
        PM.SetCorrectYPosition();
        GameCamera.FollowPlayer = true;

        IsDrivingMissionCar = false;
        PlayerGameObject = PlayerCharacter;

        // Finishing is checked after PlayerGameObject is the character again, so FinishMission
        // runs with the player on foot.
        if(CurrentMissionType == 1 && CarParkedInPlace)
        {
            FinishMission();
        }

        EnterExitCombatModeTexture.gameObject.SetActive(true);
        MiniMap.GetComponent<UIMiniMap>().target = PlayerCharacter.transform;
    }

    /// <summary>
    /// Exits with no animation or wait. With BesidesCar the character is moved 2 units left of the
    /// vehicle; otherwise it stays at its last position. A bike only has its rider hidden, while a
    /// car gets its merged model back.
    /// </summary>
    public void ExitCarNOW(bool BesidesCar = false)
    {
        PM.PlayerMovementMode = 1;

        if (BesidesCar)
        {
            PlayerCharacter.transform.position = PlayerGameObject.transform.position;
            PlayerCharacter.transform.rotation = Quaternion.Euler(0, PlayerGameObject.transform.eulerAngles.y, 0);
            PlayerCharacter.transform.Translate(Vector3.left * 2f);
            PlayerCharacter.transform.Translate(Vector3.up * -0.597f);
            PlayerCharacter.transform.rotation = Quaternion.Euler(0, PlayerGameObject.transform.eulerAngles.y + 90, 0);
        }

        WalkingControls.SetActive(true);
        DrivingControls.SetActive(false);
        PlayerCharacter.SetActive(true);

        PM.TurnOffAllAnimations();

        if (PlayerGameObject.GetComponent<PlayerCar>().BikeKenzo == null)
        {
            PlayerGameObject.GetComponent<PlayerCar>().SwitchToMergedModel(true);
        }
        else
        {
            PlayerGameObject.GetComponent<PlayerCar>().BikeKenzo.SetActive(false);
        }

        GameCamera.playerCar = PlayerCharacter.GetComponent<Transform>();
        GameCamera.playerRigid = PlayerCharacter.GetComponent<Rigidbody>();
        SetCamera(1);        

        PlayerGameObject.GetComponent<RCCCarControllerV2>().enabled = false;
        PlayerGameObject.GetComponent<RCCCarCameraConfig>().enabled = false;
        PlayerGameObject.GetComponent<PlayerCar>().enabled = false;
        PM.SetCorrectYPosition();
        GameCamera.FollowPlayer = true;

        IsDrivingMissionCar = false;
        PlayerGameObject = PlayerCharacter;
        EnterExitCombatModeTexture.gameObject.SetActive(true);
        MiniMap.GetComponent<UIMiniMap>().target = PlayerCharacter.transform;
    }

    /// <summary>
    /// Shows the car logo for five seconds. Overlapping calls each hide it after their own five
    /// seconds.
    /// </summary>
    IEnumerator ShowCarLogo(Texture2D Logo)
    {
        CarLogo.gameObject.SetActive(true);
        CarLogo.mainTexture = Logo;
        yield return new WaitForSeconds(5);
        CarLogo.gameObject.SetActive(false);
    }

    /// <summary>
    /// Opens the publisher's store listing through the store app scheme, and falls back to the web
    /// page if that call throws.
    /// </summary>
    public void MoreGames()
    {
        try
        {
            Application.OpenURL("market://search?q=pub:WelbeVel");
        }
        catch
        {
            Application.OpenURL("https://play.google.com/store/apps/developer?id=WelbeVel");
        }
        
    }

    /// <summary>
    /// Asks for confirmation in a popup.
    /// </summary>
    public void QuitGame()
    {
        POPM.NewPopMenu(2, false, 24, "Do you want to quit the game?", null, false, "No", "Yes");
    }

    /// <summary>
    /// Shows an overlay and loads an ad unless the DisableAds key is 1.
    /// </summary>
    public void ShowAdvertisement()
    {
        if (PlayerPrefs.GetInt("DisableAds") != 1)
        {
            BlackOverlay.instance.Show();
            AdsHandler.Instance.LoadAd();
        }
    }

    /// <summary>
    /// Shows the rating request when the counter raised by FinishMission reaches 7, and resets the
    /// counter. Outside the tutorial this comes every seventh finished mission.
    /// </summary>
    public void AskForRating()
    {
        if (Tutorial == false)
        {
            if (PlayerPrefs.GetInt("AskForRating") >= 7)
            {
                PlayerPrefs.SetInt("AskForRating", 0);
                POPM.NewPopMenu(3, false, 20, "Hello,\nAre you enjoying the game?\nIf that is the case would you like to rate this game?\nIt only takes a moment!");
            }                
        }           
    }

    /// <summary>
    /// Opens the social page on every call. Only the first call, tracked by the OpenedFacebook key,
    /// adds 50 money and saves.
    /// </summary>
    public void OpenFacebook()
    {
        Application.OpenURL("https://www.facebook.com/WelbeVel");
        if (PlayerPrefs.GetInt("OpenedFacebook") == 0)
        {
            PlayerPrefs.SetInt("OpenedFacebook", 1);
            Money += 50;
            SM.PlayMissionFinish();
            SAVE.SaveGame(false);
        }
    }
}
