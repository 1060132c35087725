// The scene as the engine would load it, built in code: every object that the game's scripts look up
// by name or tag, the inspector references, the game data (prices, rewards, mission series) and the
// prefabs that Resources.Load hands out. Art (textures, clips, meshes) is blank placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using QuickLod;
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

public static class Scene
{
	public static void Build()
	{
		// Reset runs before any object is added; everything after it builds on the objects made
		// here, and later steps find earlier objects by name.
		Engine.Reset();
		Add("SoundManager", null, null, typeof(SoundManager), typeof(AudioSource), typeof(AudioSource), typeof(AudioSource));
		var gm = Add("GameManager", null, "GameManager", typeof(GameManager)).GetComponent<GameManager>();
		Add("SaveManager", null, null, typeof(SaveManager));
		var loading = Add("LoadingScreen", null, null, typeof(LoadingScreenScript));
		// The loading screen starts hidden, and GameManager holds the reference so it can show the
		// screen later.
		loading.SetActive(false);
		gm.LoadingScreenLoader = loading;

		var player = Player();
		gm.PlayerCharacter = player;
		gm.PlayerGameObject = player;
		var camera = Add("GameCamera", null, null, typeof(Camera), typeof(RCCCarCamera), typeof(GameCameraScript));
		// The car camera is pointed at the player's transform and rigidbody, not at a car, until
		// the game switches it over.
		camera.GetComponent<RCCCarCamera>().playerCar = player.transform;
		camera.GetComponent<RCCCarCamera>().playerRigid = player.GetComponent<Rigidbody>();
		gm.UICamera = Add("UICamera", null, null, typeof(Camera)).GetComponent<Camera>();
		Add("TrafficController", null, null, typeof(TrafficController));
		// ArrowIndicator sits on the game camera and is given that camera explicitly, so Wire
		// finds its Cam field already set.
		camera.AddComponent<ArrowIndicator>().Cam = camera.GetComponent<Camera>();
		Add("WeaponInformation", null, null, typeof(WeaponInformation));

		// Order matters: the UI, cars and city have to exist before Effects and Wire look objects
		// up among them by name.
		Ui(gm);
		Cars(gm);
		City(gm);
		AiPedestrians();
		AiCars();
		Traffic();
		Effects();
		Services(gm);
		GameData(gm);

		// Wire runs after the whole scene exists, so name lookups see every object; Prefabs comes
		// after it, so prefab scripts are left out of Wire's pass and get only Prefab's narrower
		// pass.
		Wire();
		Prefabs();
	}

	static GameObject Player()
	{
		var player = Add("ThirdPersonController", null, "Player", typeof(PlayerManager), typeof(ThirdPersonCharacter),
			typeof(ThirdPersonUserControl), typeof(Animator), typeof(Rigidbody));
		Box(player, new Vector3(0, 1, 0), new Vector3(0.6f, 2, 0.6f));
		var pm = player.GetComponent<PlayerManager>();
		pm.TPC = player.GetComponent<ThirdPersonCharacter>();
		pm.TPU = player.GetComponent<ThirdPersonUserControl>();
		pm.TPC.m_Animator = player.GetComponent<Animator>();
		// Twelve weapon objects (Pistol1 to Shotgun4), all inactive, each with a child named
		// MuzzleFlash; because the name repeats, only lookups inside one weapon's hierarchy reach
		// a given flash.
		foreach (var weapon in new[] { "Pistol", "Rifle", "Shotgun" })
			for (int i = 1; i <= 4; i++)
			{
				var w = Add(weapon + i, player);
				w.SetActive(false);
				Add("MuzzleFlash", w, null, typeof(ParticleSystem));
			}
		return player;
	}

	/// <summary>The user interface: menus start hidden; their buttons and labels sit where the code looks for them.</summary>
	static void Ui(GameManager gm)
	{
		var ui = Add("UI Root");
		foreach (var menu in new[] { "PauseMenu", "MissionsMenu", "SkillsMenu", "CarShopMenu", "SerieCompleteMenu", "LeveledUp",
			"RealEstateDoneMenu", "MenuHolder", "MenuHolderInfo", "MoneyHolder", "GoldbarHolder", "WantedLevel_1", "WantedLevel_2", "WantedLevel_3" })
			Add(menu, ui).SetActive(false);
		// Find returns the first object of a name, so these parents must already exist and have
		// unique names at this point.
		foreach (var button in new[] { "PauseMenuButton_MissionInfo", "PauseMenuButton_Missions" }) Add(button, Find("PauseMenu"));
		foreach (var holder in new[] { "MissionSliderHolder", "InfoBGHolder", "RewardBGHolder", "PlaySeriesButton", "QuitMissionButton" })
			Add(holder, Find("MissionsMenu"));
		Add("TempSerieInfo", Find("InfoBGHolder"), null, typeof(UILabel));
		Add("TempSerieReward", Find("RewardBGHolder"), null, typeof(UILabel));
		// Forty mission buttons Mission_1 to Mission_40, one per mission serie set up in GameData.
		for (int i = 1; i <= 40; i++) Add("Mission_" + i, Find("MissionSliderHolder"), null, typeof(UIButton));
		// Fifteen shop entries, matching the fifteen CarBuyPrice fields and the fifteen garage
		// stands.
		for (int i = 1; i <= 15; i++) Add("Car_" + i, Find("CarShopMenu"));
		foreach (var label in new[] { "SerieCompleteMoneyRewardLabel", "SerieCompleteTotalMoneyLabel", "SerieCompleteTotalGoldbarsLabel",
			"SerieCompleteTotalSkillpoints", "SerieCompleteTotalEnemiesKilled", "SerieCompleteTotalCarsStolen" })
			Add(label, Find("SerieCompleteMenu"), null, typeof(UILabel));
		foreach (var label in new[] { "SkillMenuHealthLabel", "SkillMenuStaminaLabel", "SkillMenuAimingLabel", "SkillMenuSkillPointsLabel", "SkillMenuLevelLabel" })
			Add(label, Find("SkillsMenu"), null, typeof(UILabel));
		var shop = Add("ShopMenu", ui, null, typeof(ShopScript));
		// Both shop tabs are hidden, and then the shop itself is hidden too.
		Add("Tab1", shop).SetActive(false);
		Add("Tab2", shop).SetActive(false);
		shop.SetActive(false);
		Add("MiniMap", ui, null, typeof(UIMiniMap)).SetActive(false);
		var pooled = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			pooled[i] = Add("PooledLabel_" + (i + 1), ui, null, typeof(UILabel), typeof(PooledLabelScript));
			// Active and empty at load: Start hides the icon once, then the label fades out and hides itself.
			Add("DollarsIcon", pooled[i], null, typeof(UISprite));
		}
		// GameManager receives the four pooled labels as an array, in order from PooledLabel_1 to
		// PooledLabel_4.
		gm.PooledLabelArray = pooled;
		var effects = Add("ImpactEffects");
		for (int t = 1; t <= 9; t++)
		{
			var ring = new GameObject[10];
			for (int i = 0; i < 10; i++) ring[i] = Add("Impact_" + t + "_" + (i + 1), effects, null, typeof(ParticleSystem));
			// Nine GameManager fields ImpactArray_1 to ImpactArray_9 are filled by name, each with
			// ten particle objects; a missing field would make GetField return null and the build
			// would stop.
			typeof(GameManager).GetField("ImpactArray_" + t).SetValue(gm, ring);
		}
		foreach (var controls in new[] { "WalkingControls", "DrivingControls", "CombatControls" }) Add(controls, ui);
		foreach (var label in new[] { "AmmoInClipLabel", "AmmoInInventoryLabel", "healthLabel", "armorLabel" })
			Add(label, Find("CombatControls"), null, typeof(UILabel));

		WeaponsMenu(ui);
		RealEstate(ui);
		Popups(ui);

		var tutorial = Add("Tutorial", ui, null, typeof(TutorialScript));
		// The inner Add makes the window, and the outer one puts the label inside it.
		Add("SmallTextLabel", Add("SmallWindow", tutorial), null, typeof(UILabel));
		Add("BigTextLabel", Add("BigWindow", tutorial), null, typeof(UILabel));
		// The windows are found by name and hidden before the tutorial itself is hidden.
		Find("SmallWindow").SetActive(false);
		Find("BigWindow").SetActive(false);
		tutorial.SetActive(false);
	}

	static void WeaponsMenu(GameObject ui)
	{
		var menu = Add("WeaponsMenu", ui, null, typeof(WeaponShop));
		Add("BuyEquipLabel", Add("BuyEquipButton", menu), null, typeof(UILabel));
		// Four shop buttons Button_1 to Button_4; the prefix differs from the real-estate
		// Button_Item_ names, so Find never confuses them.
		for (int i = 1; i <= 4; i++) Add("Button_" + i, menu, null, typeof(UISprite), typeof(UIButton));
		menu.SetActive(false);
	}

	static void RealEstate(GameObject ui)
	{
		var menu = Add("RealEstateMenu", ui, null, typeof(RealEstateMenu));
		for (int i = 1; i <= 6; i++)
		{
			var button = Add("Button_Item_" + i, menu);
			// Each of six items gets four labels named Item_N_NameLabel, Item_N_TimeLabel,
			// Item_N_ProfitLabel and Item_N_Price, plus an image on a sibling.
			foreach (var label in new[] { "NameLabel", "TimeLabel", "ProfitLabel", "Price" }) Add("Item_" + i + "_" + label, button, null, typeof(UILabel));
			Add("Item_" + i, button, null, typeof(UITexture));
			var slot = Add("GO_Slot_" + i, menu);
			Add("Slot_" + i, slot, null, typeof(UITexture));
			Add("Slot_" + i + "_Timer", slot, null, typeof(UILabel));
		}
		var rem = menu.GetComponent<RealEstateMenu>();
		int[] rewards = { 5, 15, 45, 100, 200, 300 };
		for (int i = 1; i <= 6; i++)
		{
			// Supermarket rewards run from 5 to 300, restaurants pay twice as much and bars three
			// times, so bar item 6 pays 900.
			typeof(RealEstateMenu).GetField("SuperMarket_Item_" + i + "_Reward").SetValue(rem, rewards[i - 1]);
			typeof(RealEstateMenu).GetField("Restaurant_Item_" + i + "_Reward").SetValue(rem, rewards[i - 1] * 2);
			typeof(RealEstateMenu).GetField("Bar_Item_" + i + "_Reward").SetValue(rem, rewards[i - 1] * 3);
		}
		menu.SetActive(false);
	}

	static void Popups(GameObject ui)
	{
		var pop = Add("PopMenu", ui, null, typeof(PopMenu));
		for (int n = 1; n <= 3; n++)
		{
			var layout = Add("Layout_" + n, pop);
			Add("Layout_" + n + "_txt", layout, null, typeof(UILabel));
			Add("Layout_" + n + "_Image", layout, null, typeof(UITexture));
			// Layouts 1 to 3 each get an accept, a decline and a continue button, named with the
			// layout's number.
			foreach (var button in new[] { "AcceptButton", "DeclineButton", "ContinueButton" }) Add("Layout_" + n + "_" + button, layout);
		}
		// Only layout 2's accept and decline buttons carry text labels.
		Add("Layout_2_AcceptText", Find("Layout_2_AcceptButton"), null, typeof(UILabel));
		Add("Layout_2_DeclineText", Find("Layout_2_DeclineButton"), null, typeof(UILabel));
		// Layout 4 is a bare layout with just a text label.
		Add("Layout_4_txt", Add("Layout_4", pop), null, typeof(UILabel));
		pop.SetActive(false);
	}

	static void Cars(GameManager gm)
	{
		Add("PlayerCarSpawn").transform.position = new Vector3(4, 0, 0);
		for (int n = 1; n <= 19; n++)
		{
			var car = Car("PlayerCarGO_" + n, n);
			// The nineteen player cars line up along z = 30, from x = -26 for car 1 to x = -134
			// for car 19, all hidden until chosen.
			car.transform.position = new Vector3(-20 - 6 * n, 0, 30);
			car.SetActive(false);
			// The fields PlayerCarGO_1 to PlayerCarGO_19 are set by name, so each number must have
			// a matching GameManager field.
			typeof(GameManager).GetField("PlayerCarGO_" + n).SetValue(gm, car);
		}
		// The game starts with car 1 as the current player car.
		gm.PlayerCar = Find("PlayerCarGO_1");
	}

	/// <summary>A drivable car: types 16 to 19 are motorcycles with their riders.</summary>
	static GameObject Car(string name, int type)
	{
		// Prefab copies made by Prefabs come from here too, so they also carry the PlayerCar tag.
		var car = Add(name, null, "PlayerCar", typeof(PlayerCar), typeof(RCCCarControllerV2), typeof(RCCCarCameraConfig), typeof(Rigidbody));
		Box(car, new Vector3(0, 0.75f, 0), new Vector3(2, 1.5f, 4.5f));
		car.GetComponent<PlayerCar>().CarType = type;
		// The reward grows with the type: type 1 pays 125 and type 19 pays 575.
		car.GetComponent<PlayerCar>().CarReward = 100 + 25 * type;
		var door = Add("CarDoor", car, null, typeof(OpenCarDoor));
		door.transform.localPosition = new Vector3(-1, 0.75f, 0.5f);
		// The door sits at the car's left front side and is given a 70 degree yaw as its
		// RotateTowards value.
		door.GetComponent<OpenCarDoor>().RotateTowards = new Vector3(0, 70, 0);
		var waypoints = Add("Waypoints", car);
		// Six local points on the car's left (negative x) and right (positive x) sides, at z = 0.4
		// and about ±3, held in PlayerCar.CWP in this order.
		car.GetComponent<PlayerCar>().CWP = new[] { Point("CWP_1", waypoints, -1.4f, 0.4f), Point("CWP_2A", waypoints, -1.6f, 3f),
			Point("CWP_2B", waypoints, -1.6f, -3f), Point("CWP_3A", waypoints, 1.6f, 3f), Point("CWP_3B", waypoints, 1.6f, -3f),
			Point("CWP_4", waypoints, 1.6f, 0.4f) };
		if (type >= 16)
		{
			car.GetComponent<PlayerCar>().BikeKenzo = Add("BikeKenzo", car, null, typeof(Animator));
			// The rider object starts hidden; InspectorFields skips BikeKenzo, so ordinary cars
			// keep it null and only types 16 and above have it set.
			car.GetComponent<PlayerCar>().BikeKenzo.SetActive(false);
			Add("BikeGuy", car, null, typeof(Animator));
		}
		return car;
	}

	static void City(GameManager gm)
	{
		// Three package spots share the tag PackageSpawnPoint and stand at x = 40, 80 and 120 on z
		// = -40.
		for (int i = 1; i <= 3; i++) Add("PackageSpawnPoint_" + i, null, "PackageSpawnPoint").transform.position = new Vector3(40 * i, 0, -40);
		// The two delivery spots share their name, so each stands under a parent of its own: DeliverySpot_N/CarDeliverySpot.
		for (int i = 1; i <= 2; i++)
		{
			var spot = Add("CarDeliverySpot", Add("DeliverySpot_" + i), "CarDeliverySpot");
			spot.transform.position = new Vector3(-60 * i, 0, -60);
			// The trigger box is 6 wide and 2 high and sits on the ground; spot 1 stands at (-60,
			// 0, -60) and spot 2 at (-120, 0, -60).
			Box(spot, new Vector3(0, 1, 0), new Vector3(6, 2, 6), true);
		}

		// Buildings of types 1, 3 and 4 that can be taken over, and the garage's entrance.
		var buildings = new List<GameObject>();
		int[] types = { 1, 3, 4 };
		for (int i = 1; i <= 3; i++)
		{
			var b = Add("Building_" + i, null, "Building", typeof(BuildingScript), typeof(MeshRenderer));
			b.transform.position = new Vector3(30 * i, 0, 60);
			Box(b, new Vector3(0, 2, 0), new Vector3(8, 4, 8), true);
			b.GetComponent<BuildingScript>().BuildingID = i;
			b.GetComponent<BuildingScript>().BuildingType = types[i - 1];
			buildings.Add(b);
		}
		// BuildingManager gets only the three buildings that can be taken over; the garage is left
		// out.
		Add("BuildingManager", null, null, typeof(BuildingManager)).GetComponent<BuildingManager>().AllBuildings = buildings.ToArray();
		var garage = Add("GarageEntrance", null, null, typeof(BuildingScript), typeof(MeshRenderer));
		garage.transform.position = new Vector3(-30, 0, 60);
		Box(garage, new Vector3(0, 2, 0), new Vector3(8, 4, 8), true);
		// The garage gets ID 100 and type 2, which keep it apart from buildings 1 to 3 and their
		// types 1, 3 and 4.
		garage.GetComponent<BuildingScript>().BuildingID = 100;
		garage.GetComponent<BuildingScript>().BuildingType = 2;
		// A bought car waits on the street in front of the garage.
		garage.GetComponent<BuildingScript>().BuildingCarSpawnPosition = Add("GarageCarSpawn", garage);
		// The spawn point sits 8 behind the entrance, at world (-30, 0, 52).
		garage.GetComponent<BuildingScript>().BuildingCarSpawnPosition.transform.localPosition = new Vector3(0, 0, -8);

		// The shootout interior, far from the streets: two enemy layouts and two ways in.
		var area = Add("BuildingArea_1_1", null, null, typeof(BuildingAreaScript));
		area.transform.position = new Vector3(0, 0, 500);
		var bas = area.GetComponent<BuildingAreaScript>();
		bas.EnterExit1 = Add("EnterExit1", area);
		bas.EnterExit2 = Add("EnterExit2", area);
		// Entrance 1 stays at the area's origin, and entrance 2 sits 4 to its right.
		bas.EnterExit2.transform.localPosition = new Vector3(4, 0, 0);
		bas.Setups = new GameObject[2];
		for (int s = 0; s < 2; s++)
		{
			var setup = Add("Setup_" + (s + 1), area, null, typeof(BuildingSetups));
			var points = new GameObject[3];
			for (int i = 0; i < 3; i++)
			{
				points[i] = Add("GangsterSpawnpoint_" + (i + 1), setup);
				// Three spawn points at local x = -3, 0 and 3, five (setup 1) or six (setup 2)
				// ahead of the entrances, turned 180 degrees to face back toward them.
				points[i].transform.localPosition = new Vector3(-3 + 3 * i, 0, 5 + s);
				points[i].transform.localEulerAngles = new Vector3(0, 180, 0);
			}
			setup.GetComponent<BuildingSetups>().GangsterSpawnpoints = points;
			bas.Setups[s] = setup;
		}
		// The exit trigger stands 3 behind the entrances. Its name repeats in the showroom, so
		// only a path such as BuildingArea_1_1/ExitBuildingArea picks one.
		Trigger("ExitBuildingArea", area, new Vector3(0, 0, -3));

		// The garage's interior with a stand for each car that can be bought.
		var showroom = Add("BuildingAreaGarage", null, null, typeof(BuildingAreaScript));
		showroom.transform.position = new Vector3(0, 0, 800);
		showroom.GetComponent<BuildingAreaScript>().EnterExit1 = Add("EnterExit1", showroom);
		// Fifteen stands GarageBuyCar_1 to GarageBuyCar_15, spaced 4 apart from local x = -26 to
		// 30.
		for (int i = 1; i <= 15; i++) Trigger("GarageBuyCar_" + i, showroom, new Vector3(-30 + 4 * i, 0, 6));
		Trigger("ExitBuildingArea", showroom, new Vector3(0, 0, -3));

		// Mission starts and pickups on the streets.
		Trigger("StartMission_StealCar", null, new Vector3(-10, 0, -10));
		Trigger("StartMission_Package", null, new Vector3(-10, 0, -20));
		Trigger("StartMission_ShootoutRestaurant", null, new Vector3(-10, 0, -30));
		Trigger("StartMission_ShootoutBar", null, new Vector3(-10, 0, -40));
		Trigger("Suitcase", null, new Vector3(10, 0, -10));
		Trigger("PhoneBoothMissions", null, new Vector3(10, 0, -20));
		// Only this booth gets the ringing script; PhoneBoothMissions is a plain trigger.
		Trigger("PhoneBooth", null, new Vector3(10, 0, -30)).AddComponent<PhoneBoothRingingTrigger>();
	}

	/// <summary>
	/// The walking AI pedestrians (tag AiPedestrian): the first stands in the street ahead of the player's start, facing it,
	/// the second walks across the road further on. The far LOD (LOD1, hidden) carries AiDetectLOD.
	/// </summary>
	static void AiPedestrians()
	{
		foreach (var (name, position, yaw) in new[] { ("AiPedestrian_1", new Vector3(0, 0, 8), 180f), ("AiPedestrian_2", new Vector3(12, 0, 30), 270f) })
		{
			// The components are added in this order on the root; the pedestrian's collider goes
			// on a child instead.
			var ped = Add(name, null, "AiPedestrian", typeof(Rigidbody), typeof(LodObjectReplacement), typeof(AiManager));
			ped.transform.position = position;
			ped.transform.eulerAngles = new Vector3(0, yaw, 0);
			ped.GetComponent<Rigidbody>().useGravity = false;
			// Kinematic and without gravity, the body is moved only by its scripts and does not
			// fall or get pushed.
			ped.GetComponent<Rigidbody>().isKinematic = true;
			ped.GetComponent<AiManager>().IsVehicle = false;
			var far = Add("LOD1", ped);
			far.SetActive(false);
			far.AddComponent<AiDetectLOD>().AM = ped.GetComponent<AiManager>();
			// LOD entry 0 is the animated pedestrian and entry 1 the hidden far object.
			ped.GetComponent<LodObjectReplacement>().Lods = new[] { new LodObjectReplacement.LodInfo { Lod = Add("Pedestrian", ped, null, typeof(Animation)) },
				new LodObjectReplacement.LodInfo { Lod = far } };
			var colliders = Add("CollidersHolder", ped);
			Box(colliders, new Vector3(0, 1.5f, 0), new Vector3(1.2f, 3, 1.2f));
			ped.GetComponent<AiManager>().CollidersHolder = colliders;
		}
	}

	/// <summary>AI vehicles parked by the road (tag AiCar) that the player can take: a sedan and a motorcycle with its rider.</summary>
	static void AiCars()
	{
		int[] types = { 3, 16 };
		for (int i = 0; i < types.Length; i++)
		{
			// The parked sedan is named AiCar_Parked and the motorcycle AiBike_Parked; both carry
			// the AiCar tag like driving traffic.
			var car = Add(types[i] >= 16 ? "AiBike_Parked" : "AiCar_Parked", null, "AiCar", typeof(Rigidbody), typeof(LodObjectReplacement), typeof(AiManager));
			car.transform.position = new Vector3(-12 - 6 * i, 0, 12);
			var ai = car.GetComponent<AiManager>();
			ai.CarType = types[i];
			// ParkedOrIdle marks these two as standing vehicles, unlike the three driving cars
			// below.
			ai.ParkedOrIdle = true;
			// A parked vehicle has a single LOD, so it has no far LOD and no detector script.
			car.GetComponent<LodObjectReplacement>().Lods = new[] { new LodObjectReplacement.LodInfo { Lod = Add("LOD0", car) } };
			ai.CollidersHolder = Add("Colliders", car);
			Box(ai.CollidersHolder, new Vector3(0, 0.75f, 0), new Vector3(2, 1.5f, 4.5f));
			// Only the motorcycle gets a rider; InspectorFields skips BikeGuy, so the sedan's
			// stays null.
			if (types[i] >= 16) ai.BikeGuy = Add("BikeGuy", car, null, typeof(Animator));
		}

		// Driving traffic on the road left of the start: AiCar_2 drives 16 ahead of AiCar_1, AiCar_3 starts beyond 80 and
		// pauses itself. The farthest LOD (LOD2, hidden) carries the script that pauses and resumes the AI.
		foreach (var (name, position, type, detector) in new[] { ("AiCar_1", new Vector3(-8, 0, 20), 5, typeof(DetectLodDisabledCar)),
			("AiCar_2", new Vector3(-8, 0, 36), 12, typeof(DetectLodDisabledCar1)), ("AiCar_3", new Vector3(-8, 0, 140), 7, typeof(DetectLodDisabledCar)) })
		{
			var car = Add(name, null, "AiCar", typeof(Rigidbody), typeof(LodObjectReplacement), typeof(AiManager));
			car.transform.position = position;
			car.GetComponent<Rigidbody>().isKinematic = true;
			car.GetComponent<Rigidbody>().useGravity = false;
			var ai = car.GetComponent<AiManager>();
			ai.CarType = type;
			ai.CollidersHolder = Add("Colliders", car);
			Box(ai.CollidersHolder, new Vector3(0, 0.75f, 0), new Vector3(2, 1.5f, 4.5f));
			ai.EngineSmokeParticles = Add("EngineSmokeParticles", car, null, typeof(ParticleSystem));
			ai.EngineFireParticles = Add("EngineFireParticles", car, null, typeof(ParticleSystem));
			var lods = new[] { Add("LOD0", car), Add("LOD1", car), Add("LOD2", car) };
			// Only LOD0 starts visible; LOD1 and LOD2 start hidden.
			lods[1].SetActive(false);
			lods[2].SetActive(false);
			car.GetComponent<LodObjectReplacement>().Lods = lods.Select(l => new LodObjectReplacement.LodInfo { Lod = l }).ToArray();
			// The detector type differs from car to car, so its AC field is found by name on that
			// type and pointed at the car's AiManager.
			detector.GetField("AC").SetValue(lods[2].AddComponent(detector), ai);
		}
	}

	/// <summary>
	/// The road waypoints (tag AiWaypoints) that AiManager cars and pedestrians turn at: a loop of four corners left of the
	/// start with a fork at AiWaypoint_4; and a pedestrian of the older script (AiPedestrianScript, untagged) whose far
	/// LOD carries DetectLodDisabledPedestrian.
	/// </summary>
	static void Traffic()
	{
		var points = new[] { new Vector3(-8, 0, 60), new Vector3(-48, 0, 60), new Vector3(-48, 0, -20), new Vector3(-8, 0, -20), new Vector3(32, 0, -20) }
			.Select((p, i) => Trigger("AiWaypoint_" + (i + 1), null, p)).ToArray();
		foreach (var point in points)
		{
			point.tag = "AiWaypoints";
			point.AddComponent<WaypointInfo>();
		}
		// next[i] is the index of the waypoint after i: 1→2→3→4→1 form the loop, and 5 leads back
		// to 1.
		int[] next = { 1, 2, 3, 0, 0 };
		for (int i = 0; i < points.Length; i++) points[i].GetComponent<WaypointInfo>().NextWaypoint1 = points[next[i]];
		// AiWaypoint_4 (index 3) gets a second way on to AiWaypoint_5 (index 4), which is the
		// fork.
		points[3].GetComponent<WaypointInfo>().NextWaypoint2 = points[4];

		// This pedestrian is left untagged, unlike the AiPedestrian ones.
		var ped = Add("Pedestrian_1", null, null, typeof(Rigidbody), typeof(LodObjectReplacement), typeof(AiPedestrianScript));
		ped.transform.position = new Vector3(6, 0, -12);
		ped.transform.eulerAngles = new Vector3(0, 180, 0);
		ped.GetComponent<Rigidbody>().useGravity = false;
		ped.GetComponent<Rigidbody>().isKinematic = true;
		var aps = ped.GetComponent<AiPedestrianScript>();
		aps.MaxSpeed = 2;
		aps.ColliderHolder = Add("Colliders", ped);
		Box(aps.ColliderHolder, new Vector3(0, 1, 0), new Vector3(0.8f, 2, 0.8f));
		aps.PedestrianWithAnimations = Add("PedestrianWithAnimations", ped, null, typeof(Animation));
		aps.PedestrianWithAnimationsLOD = Add("PedestrianWithAnimationsLOD", ped, null, typeof(Animation));
		aps.PedestrianWithAnimationsLOD.SetActive(false);
		// The hidden far LOD carries DetectLodDisabledPedestrian, whose AP points back at the
		// pedestrian script.
		aps.PedestrianWithAnimationsLOD.AddComponent<DetectLodDisabledPedestrian>().AP = aps;
		ped.GetComponent<LodObjectReplacement>().Lods = new[] { new LodObjectReplacement.LodInfo { Lod = aps.PedestrianWithAnimations },
			new LodObjectReplacement.LodInfo { Lod = aps.PedestrianWithAnimationsLOD } };
	}

	/// <summary>
	/// The effect scripts: the delivery and package spots pulse (FinishSpotFader, alpha starting at 0.15), the suitcase and
	/// the wind turbine's blades turn, street props get a random heading or show at random, the city ambience switches the
	/// blades and its smoke off inside a building, an extra camera follows the player smoothly and the minimap camera
	/// keeps 50 above it.
	/// </summary>
	static void Effects()
	{
		// The list is taken before the loop, so components are added while iterating a fixed set
		// of objects.
		foreach (var spot in Engine.Objects.Where(g => g.name == "CarDeliverySpot" || g.name.StartsWith("PackageSpawnPoint_")).ToList())
		{
			// A renderer is added first so the fader has a material colour to work on.
			spot.AddComponent<MeshRenderer>().material.color = new Color(1, 1, 1, 0.15f);
			spot.AddComponent<FinishSpotFader>();
		}
		Find("Suitcase").AddComponent<RotationArroundY>();
		var turbine = Add("WindTurbine");
		turbine.transform.position = new Vector3(60, 0, -80);
		var blades = Add("Blades", turbine, null, typeof(RotationArroundZ));
		blades.transform.localPosition = new Vector3(0, 20, 0);
		// Two props with a random heading at x = 14, and three below them that show at random at x
		// = -14.
		for (int i = 1; i <= 2; i++) Add("StreetProp_" + i, null, null, typeof(RandomStartYRotation)).transform.position = new Vector3(14, 0, 4 * i);
		for (int i = 1; i <= 3; i++) Add("RandomProp_" + i, null, null, typeof(RandomActivate)).transform.position = new Vector3(-14, 0, -4 * i);
		var ambience = Add("CityAmbience", null, null, typeof(DisableOnInside));
		// Inside a building only the blades' rotation and the ambience's smoke are switched off;
		// the suitcase keeps turning.
		ambience.GetComponent<DisableOnInside>().Components = new MonoBehaviour[] { blades.GetComponent<RotationArroundZ>() };
		ambience.GetComponent<DisableOnInside>().Particles = new[] { Add("Smoke", ambience, null, typeof(ParticleSystem)).GetComponent<ParticleSystem>() };

		var player = Find("ThirdPersonController").transform;
		var follow = Add("FollowCamera", null, null, typeof(SmoothFollowCS)).GetComponent<SmoothFollowCS>();
		follow.target = player;
		follow.targetToLookAt = player;
		follow.Offset = new Vector3(0, 1, 0);
		var mini = Add("MiniMapCamera", null, null, typeof(Follow)).GetComponent<Follow>();
		mini.Target = player;
		mini.Offset = new Vector3(0, 50, 0);
	}

	/// <summary>The store page of the game, the notification listener and the touch buttons' test car.</summary>
	static void Services(GameManager gm)
	{
		gm.BundleIndentifier = "com.example.citygame";
		Add("NativeNotificationListener", null, null, typeof(NativeNotificationListener));
		// Both objects are added bare; Wire fills their script fields later.
		Add("TestCar", null, null, typeof(TestCarScript));
	}

	static GameObject Trigger(string name, GameObject parent, Vector3 localPosition)
	{
		var g = Add(name, parent);
		g.transform.localPosition = localPosition;
		// A 2×2×2 trigger raised by 1 so its base rests on the ground; with no parent the local
		// position is the world position.
		Box(g, new Vector3(0, 1, 0), new Vector3(2, 2, 2), true);
		return g;
	}

	static void GameData(GameManager gm)
	{
		gm.MS = new GameManager.MissionSettings();
		// No mission serie is running at the start, so the current serie is an empty array rather
		// than null.
		gm.CurrentMissionSerie = new int[0];
		// Car prices rise by 100 per car: car 1 costs 100 and car 15 costs 1500.
		for (int i = 1; i <= 15; i++) typeof(GameManager).GetField("CarBuyPrice_" + i).SetValue(gm, 100 * i);
		// Serie N is MissionArray_(N-1) of mission codes (1 car robbery, 2 delivery, 3 shootout) and pays MissionSerieRewards[N].
		gm.MissionSerieRewards = Enumerable.Range(0, 41).Select(n => 100 * n).ToArray();
		var series = new List<int[]> { new[] { 2, 2 }, new[] { 1, 2, 3 }, new[] { 3, 2, 1, 2 } };
		// For k = 3 the serie has 2 missions, (3+0)%3+1 = 1 and (3+1)%3+1 = 2, so {1, 2}; for k =
		// 4 it has 3 missions, {2, 3, 1}.
		for (int k = 3; k < 40; k++) series.Add(Enumerable.Range(0, 2 + k % 3).Select(i => (k + i) % 3 + 1).ToArray());
		// MissionArray_0 to MissionArray_39 are filled by field name, so each index must have a
		// field on MissionSettings.
		for (int k = 0; k < 40; k++) typeof(GameManager.MissionSettings).GetField("MissionArray_" + k).SetValue(gm.MS, series[k]);
	}

	/// <summary>The prefabs that Resources.Load hands out; their references stay inside their own hierarchy.</summary>
	static void Prefabs()
	{
		// Car prefabs are built by the same Car method as the scene's cars, under the names Car_1
		// to Car_19.
		for (int n = 1; n <= 19; n++) Prefab("Cars/Car_" + n, Car("Car_" + n, n));
		for (int n = 1; n <= 12; n++)
		{
			var package = Add("Package_" + n);
			Box(package, new Vector3(0, 0.5f, 0), Vector3.one, true);
			Prefab("MissionItems/Packages/Package_" + n, package);
		}

		var gangster = Add("Gangster_1", null, "EnemyGangster", typeof(EnemyGangster), typeof(Rigidbody));
		// The colliders child carries the EnemyGangster tag as well as the root.
		var colliders = Add("Colliders", gangster, "EnemyGangster");
		Box(colliders, new Vector3(0, 1.5f, 0), new Vector3(1.2f, 3, 1.2f));
		var character = Add("Character", gangster, null, typeof(Animator));
		foreach (var weapon in new[] { "Pistol", "Shotgun", "TommyGun" })
			Add("MuzzleFlash", Add(weapon, character), null, typeof(ParticleSystem));
		Prefab("Gangsters/Gangster_1", gangster);

		var police = Add("Police_1", null, "Police", typeof(AiEnemy), typeof(Animation), typeof(Rigidbody));
		Box(police, new Vector3(0, 1, 0), new Vector3(0.8f, 2, 0.8f));
		Add("MuzzleFlash", police, null, typeof(ParticleSystem));
		Prefab("Gangsters/Police_1", police);
	}

	static void Prefab(string path, GameObject root)
	{
		foreach (var owner in root.GetComponentsInChildren<MonoBehaviour>(true))
			foreach (var f in InspectorFields(owner))
				if (f.FieldType == typeof(GameObject) || f.FieldType == typeof(Texture2D) || f.FieldType == typeof(AudioClip))
					f.SetValue(owner, Reference(owner.gameObject, f.Name, f.FieldType));
		// Register is called only after the references are filled.
		Resources.Register(path, root);
	}

	// ---- building blocks ----

	static GameObject Add(string name, GameObject parent = null, string tag = null, params Type[] components)
	{
		var g = new GameObject(name);
		if (tag != null) g.tag = tag;
		if (parent != null)
		{
			g.transform.parent = parent.transform;
			// A child is reset to its parent's origin and rotation, so callers then set
			// localPosition relative to the parent.
			g.transform.localPosition = Vector3.zero;
			g.transform.localRotation = Quaternion.identity;
		}
		foreach (var c in components) g.AddComponent(c);
		return g;
	}

	static GameObject Point(string name, GameObject parent, float x, float z)
	{
		var g = Add(name, parent);
		g.transform.localPosition = new Vector3(x, 0, z);
		return g;
	}

	static BoxCollider Box(GameObject g, Vector3 center, Vector3 size, bool trigger = false)
	{
		var box = g.AddComponent<BoxCollider>();
		box.center = center;
		box.size = size;
		box.isTrigger = trigger;
		return box;
	}

	/// <summary>
	/// Unlike Program.Find this takes no paths and returns the first object of the name, so it is
	/// used only for names that are unique when the call runs.
	/// </summary>
	static GameObject Find(string name) { return Engine.Objects.FirstOrDefault(g => g.name == name); }

	/// <summary>
	/// The inspector pass: each still-null public reference of the game's scripts points at the object
	/// named after the field (in the owner's hierarchy first), or at the only instance of its type, or
	/// at a new child named after the field. Clips and textures get blank placeholders.
	/// </summary>
	static void Wire()
	{
		// Snapshot of every component before wiring starts; children that Reference creates later
		// are not added to it, so the counts of unique names and instances stay as they were at
		// this point.
		built = Engine.Objects.SelectMany(g => g.GetComponents<Component>()).ToList();
		// Three passes, because a child made in one pass can carry a new game script whose own
		// null fields are filled in the next pass.
		for (int pass = 0; pass < 3; pass++)
			foreach (var owner in Engine.Objects.ToList().SelectMany(g => g.GetComponents<MonoBehaviour>()).ToList())
			{
				foreach (var f in InspectorFields(owner))
				{
					var value = Reference(owner.gameObject, f.Name, f.FieldType);
					// A filled field no longer counts as null, so later passes leave it alone; a
					// field Reference cannot fill stays null.
					if (value != null) f.SetValue(owner, value);
				}
			}
	}

	/// <summary>The still-null public references of a game script that the inspector shows.</summary>
	static IEnumerable<FieldInfo> InspectorFields(MonoBehaviour owner)
	{
		// Only scripts from GameManager's assembly count, so engine and library components are
		// never changed.
		if (owner.GetType().Assembly != typeof(GameManager).Assembly) return new FieldInfo[0];
		// A car's BikeKenzo and an AI's BikeGuy stay empty: a set one marks a motorcycle (set in Car); a waypoint's NextWaypoint2 marks a fork.
		return owner.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public).Where(f =>
			f.GetCustomAttribute<HideInInspector>() == null && !(owner is PlayerCar && f.Name == "BikeKenzo") && !(owner is AiManager && f.Name == "BikeGuy") && !(owner is WaypointInfo && f.Name == "NextWaypoint2") && (f.GetValue(owner) is not object v || v is UnityEngine.Object o && o == null)).ToList();
	}

	static List<Component> built;

	static object Reference(GameObject owner, string name, Type type)
	{
		// Each call makes a new placeholder named after the field, so two fields never share a
		// clip or a texture.
		if (type == typeof(AudioClip)) return new AudioClip { name = name };
		if (type == typeof(Texture2D)) return new Texture2D(name);
		bool isGameObject = type == typeof(GameObject);
		// Only GameObject and component fields are resolved; any other type returns null and the
		// field stays as it was.
		if (!isGameObject && !typeof(Component).IsAssignableFrom(type)) return null;
		// The owner's own hierarchy comes first, inactive objects and the owner itself included,
		// so a weapon's MuzzleFlash field finds its own flash.
		var named = owner.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).FirstOrDefault(g => g.name == name);
		if (named == null)
		{
			var all = built.OfType<Transform>().Select(t => t.gameObject).Where(g => g.name == name).ToList();
			// Outside the hierarchy a name counts only when exactly one object in the snapshot has
			// it; two objects named ExitBuildingArea resolve to neither.
			if (all.Count == 1) named = all[0];
		}
		// A named object is used for a component field only if it actually has that component.
		if (named != null && (isGameObject || named.GetComponent(type) != null))
			return isGameObject ? (object)named : named.GetComponent(type);
		if (!isGameObject)
		{
			var instances = built.Where(type.IsInstanceOfType).ToList();
			// With no usable name, a component type that occurs exactly once among the built
			// components is taken, even if it sits far away in the scene.
			if (instances.Count == 1) return instances[0];
			// An abstract type cannot be added, and neither can the bare MonoBehaviour, so such a
			// field stays null instead of getting a new child.
			if (type.IsAbstract || type == typeof(MonoBehaviour)) return null;
		}
		var child = Add(name, owner);
		// As a last resort a child named after the field is added under the owner, with the
		// component added when one is needed; later passes find it by name.
		return isGameObject ? (object)child : child.AddComponent(type);
	}
}
