/*
 * Drives the on-foot player. Each Update runs timers for shootout completion, estate checks,
 * stamina bar fading and building entry cooldowns, then passes the left stick axes Lh and Lv to
 * Move, which picks animations through UpdateAnimator, turns and translates the character and
 * manages target lock. In combat mode Update also fires the queued salvo, refills the clip from
 * the pistol, rifle or shotgun ammo pool after a one-second reload, and once a second refreshes
 * which enemy gangsters can see the player. FireWeapon casts one ray per bullet and, depending on
 * the tag or name of what it hit, pays money, counts kills or spawns impact effects.
 * OnTriggerEnter reacts to pickups, mission areas, packages, buildings and garage car spots,
 * mostly by calling into the GameManager in GM. Weapon ids 1 to 4, 5 to 8 and 9 to 12 select
 * pistols, rifles and shotguns throughout.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;
using KGFUtils;

/// <summary>
/// Holds all player state in public fields so other scripts can read and set it; GM must be
/// assigned before Start, since nearly every method goes through it.
/// </summary>
public class PlayerManager : MonoBehaviour {

	public GameManager GM;
	
	[HideInInspector]
	public bool CanEnterExitBuilding = true;
	[HideInInspector]
	public bool PlayingEnterExitCarAnimation;
	/// <summary>
	/// Compared with the number of each GarageBuyCar spot in OnTriggerEnter; no buy prompt is shown
	/// for the car already owned.
	/// </summary>
	public int OwnedCar;
	[HideInInspector]
	public List<GameObject> PlayerCars = new List<GameObject>();
	
	public int PlayerMovementMode = 1;
	/// <summary>
	/// Weapon id: 1 to 4 are pistols, 5 to 8 rifles, 9 to 12 shotguns; any other value shows no
	/// weapon model and gives the plain idle animation.
	/// </summary>
	public int EquippedWeapon = 1;
	public int Player_SkillPoints;
	/// <summary>
	/// Added to WeaponAccuracy in FireWeapon, where a larger sum narrows the spread.
	/// </summary>
	public int Player_Aiming;
	public int Player_Stamina;
	/// <summary>
	/// Skill level read once in Start to set PlayerHealth.
	/// </summary>
	public int Player_Health;
	public int Player_Experience;
	public int Player_Level;
	/// <summary>
	/// Subtracted from a hit target's health; also used to predict a gangster kill before Damage is
	/// called.
	/// </summary>
	public int WeaponDamage = 1;
	public int WeaponClipSize = 7;
	public int WeaponAccuracy = 1;
	public float WeaponDelay = 0.2f;
	/// <summary>
	/// Shots fired for one press of the fire button, each spaced by WeaponDelay.
	/// </summary>
	public int TimesToShootPerSalvo = 1;
	/// <summary>
	/// Rays cast per shot; the shot still takes one round from the clip, whatever this count is.
	/// </summary>
	public int BulletsPerShot = 1;
	public int AmmoInClip = 7;
	
	/// <summary>
	/// Set from Player_Health in Start and written to healthLabel on every combat frame.
	/// </summary>
	public int PlayerHealth;
	
	public GameObject Pistol1;
	public GameObject Pistol2;
	public GameObject Pistol3;
	public GameObject Pistol4;
	public GameObject Rifle1;
	public GameObject Rifle2;
	public GameObject Rifle3;
	public GameObject Rifle4;
	public GameObject Shotgun1;
	public GameObject Shotgun2;
	public GameObject Shotgun3;
	public GameObject Shotgun4;
	[HideInInspector]
	public GameObject MuzzleFlash;
	
	

	/// <summary>
	/// The left stick axes Lh and Lv drive movement in Move; the right stick axes Rh and Rv break
	/// target lock and make the camera follow. ExitCombatMode zeroes all four.
	/// </summary>
	public float Lh;
	public float Lv;
	public float Rh;
	public float Rv;
	
	/// <summary>
	/// Counts up while CanEnterExitBuilding is false: past one second the player may move again,
	/// past three the flag is restored.
	/// </summary>
	float EnterExitBuildingTimer;
	
	/// <summary>
	/// Reserve rounds outside the clip; a reload moves up to WeaponClipSize of them into
	/// CurrentClipSize.
	/// </summary>
	public int PistolAmmo;
	public int RifleAmmo;
	public int ShotgunAmmo;
	public int BodyArmor;
	public int WeaponPrice;
	
	/// <summary>
	/// Rounds left in the loaded clip, decremented once per shot.
	/// </summary>
	public int CurrentClipSize;
	// The weapon whose reload filled the clip: its rounds go back to that weapon's ammo.
	int ClipWeapon;
	
	[HideInInspector]
	public float JoystickSpeed;
	
	public float MoveSpeed = 6f;
	/// <summary>
	/// Reach of both the player's shot rays and the gangsters' sight rays.
	/// </summary>
	public int RayDistance = 50;
	
	/// <summary>
	/// Placed over the locked enemy on screen, and moved to x -100 to hide it when the lock is
	/// lost.
	/// </summary>
	public GameObject TargetCursor;
	
	[HideInInspector]
	public BuildingScript CurrentBuilding;
	public ThirdPersonCharacter TPC;
	public ThirdPersonUserControl TPU;
	
	public UILabel AmmoInClipLabel;
	public UILabel AmmoInInventoryLabel;
	public UILabel healthLabel;
	public UILabel armorLabel;
	public UISlider UIS;
	/// <summary>
	/// True while running, so Update fades the stamina bar in; false fades it out.
	/// </summary>
	public bool FadeInStaminaBar;
	
	
	//stamina
	public float TotalStamina;
	/// <summary>
	/// Working copy of the bar colour; only its alpha changes, and it is written to both the
	/// foreground and background sprites.
	/// </summary>
	Color SliderColor;
	public UISprite SliderFG;
	public UISprite SliderBG;

	//combat
	public bool LockOnTarget;
	[HideInInspector]
	public int CurrentLockedEnemy;
	
	public bool CombatMode;
	
	float CheckEnemyInRangeTimer;
	/// <summary>
	/// Cleared by each shot attempt and set again once WeaponDelay has passed.
	/// </summary>
	bool WeaponReadyToFire = true;
	/// <summary>
	/// Set by FireWeaponButton; Update keeps firing while it holds, until the salvo count is
	/// reached or the clip empties.
	/// </summary>
	bool FireWhenReady;
	
	float WeaponDelayTimer;
	// The reload counts on its own, so the delay between shots cannot cut it short.
	float ReloadTimer;
	
	/// <summary>
	/// Shots fired in the current salvo, compared against TimesToShootPerSalvo.
	/// </summary>
	int TimesFiredInSalvo;
	
	public bool Reloading;
	
	/// <summary>
	/// Freezes movement for the first second after entering or leaving a building.
	/// </summary>
	bool BuildingWaitToMove;
	
	float ResetCameraToBackTimer;
	/// <summary>
	/// Counts Move calls, so the lock-on scan runs on every sixth call instead of every frame.
	/// </summary>
	int SkipTargetLockFrame;
	
	float GetMissionTimer;
	/// <summary>
	/// Blocks a second mission start from the same trigger for two seconds.
	/// </summary>
	bool EnteredMissionArea;
	
	//shootout
	bool FinishShootoutMission;
	/// <summary>
	/// Counts the two seconds between the last required kill and the end of the shootout.
	/// </summary>
	float ShootoutFinishTimer;
	
	//stamina
	float StaminaUsed;
	/// <summary>
	/// Stays at zero until SetPlayerVars fills it.
	/// </summary>
	float Stamina;
	/// <summary>
	/// Set when stamina runs out while running; running is refused until Update sees Stamina above
	/// 5.
	/// </summary>
	public bool PlayerTired;
	
	//Estate timer
	public float CheckEstateTimer;
	/// <summary>
	/// Set by Move when out of combat and the right stick is not pushed on both axes.
	/// </summary>
	public bool CameraResetToBackposition;
	
	/// <summary>
	/// Caches the character and input components of GM.PlayerCharacter, which Move and the
	/// animation methods use every frame. Health is 95 plus 5 per skill point: Player_Health 3
	/// gives 110. Later changes to Player_Health are not applied here.
	/// </summary>
	void Start(){
		TPC = GM.PlayerCharacter.GetComponent<ThirdPersonCharacter>();
		TPU = GM.PlayerCharacter.GetComponent<ThirdPersonUserControl>();
		
		PlayerHealth = 95 + (Player_Health * 5);
	}
	
	/// <summary>
	/// Must run before stamina is used, because UIS.value divides by TotalStamina. With
	/// Player_Stamina 4, TotalStamina is 40, which allows 40 seconds of running from full.
	/// </summary>
	public void SetPlayerVars(){
		TotalStamina = Player_Stamina * 10;
		Stamina = TotalStamina;
	}
	
	void Update(){
		// Two seconds after the last kill, walking controls come back and combat ends. Mission
		// type 3 is completed here, and a building takeover passes CurrentBuilding to owner 1, the
		// value OnTriggerEnter treats as already owned.
		if(FinishShootoutMission){
			ShootoutFinishTimer += Time.deltaTime;
			if(ShootoutFinishTimer > 2f){
				ShootoutFinishTimer = 0f;
				FinishShootoutMission = false;
				GM.WalkingControls.SetActive(true);
				ExitCombatMode();
				Debug.Log("All Gangsters defeated");
				
				if(GM.HasMission && GM.CurrentMissionType == 3){
					GM.FinishMission();
					if(GM.BuildingTakeOver){
						CurrentBuilding.ChangeOwner(1);
					}
				}
				GM.SetAnimations();
			}
		}
		
		CheckEstateTimer += Time.deltaTime;
		// Polls the estate items every two seconds instead of every frame.
		if(CheckEstateTimer > 2f){
			CheckEstateTimer = 0f;
			GM.REM.CheckAllItems();
		}
		
		// Alpha moves 0.05 per frame, so a full fade in or out takes 20 frames whatever the frame
		// rate.
		if(FadeInStaminaBar){
			SliderColor = SliderFG.color;
			SliderColor.a += 0.05f;
			if(SliderColor.a > 1){
				SliderColor.a = 1;
			}
			SliderFG.color = SliderColor;
			SliderBG.color = SliderColor;
		}else{
			if(SliderColor.a >= 0){
				SliderColor = SliderFG.color;
				SliderColor.a -= 0.05f;
				if(SliderColor.a < 0){
					SliderColor.a = 0;
				}
				SliderFG.color = SliderColor;
				SliderBG.color = SliderColor;
			}
		}
		
		// Stamina refills at one unit per second, so a tired player recovers after a little over
		// five seconds of walking or standing.
		if(PlayerTired){
			if(Stamina > 5f){
				PlayerTired = false;
			}
		}
		
		if(EnteredMissionArea){
			GetMissionTimer += Time.deltaTime;
			if(GetMissionTimer > 2f){
				GetMissionTimer = 0f;
				EnteredMissionArea = false;
			}
		}
		
		if(!CanEnterExitBuilding){
			EnterExitBuildingTimer += Time.deltaTime;
			if(EnterExitBuildingTimer > 1f){
				BuildingWaitToMove = false;
			}
			
			if(EnterExitBuildingTimer > 3f){
				EnterExitBuildingTimer = 0f;
				CanEnterExitBuilding = true;
			}
		}
		
		// Any left stick input cancels automatic waypoint walking and hands the camera back to
		// following the player.
		if(TPU.WalkingWaypoints){
			if(Lh != 0 || Lv != 0){
				TPU.WalkingWaypoints = false;
				TPU.PlayerWaypoints.Clear();
				GM.SetCamera(1);
				GM.GameCamera.FollowPlayer = true;
				GM.GameCamera.playerCar = GetComponent<Transform>();
       			GM.GameCamera.playerRigid = GetComponent<Rigidbody>();
			}
		}

		// Movement is skipped during the car animation, waypoint walking, the one-second freeze
		// after a door, and pause.
		if(!PlayingEnterExitCarAnimation && !TPU.WalkingWaypoints && !BuildingWaitToMove && !GM.Paused){
			Move(new Vector2(Lh,Lv));
		}

		if(GM.PM.CombatMode){
			healthLabel.text = "" + PlayerHealth;
			armorLabel.text = "" + BodyArmor;
			
			if(LockOnTarget){
				//auto rotation
				if(GM.IsInsideBuilding){
					// Zeroing x and z of the look rotation keeps the turn about the vertical axis;
					// Slerp at 4 times deltaTime eases toward it over several frames.
					Quaternion TargetRotation = Quaternion.LookRotation(CurrentBuilding.EnemyGangsters[CurrentLockedEnemy].transform.position - transform.position);
					TargetRotation.z = 0;
					TargetRotation.x = 0;
					transform.rotation = Quaternion.Slerp(transform.rotation, TargetRotation, Time.deltaTime * 4f);	
					
					Vector3 EnemyPosition = CurrentBuilding.EnemyGangsters[CurrentLockedEnemy].transform.position;
					// The screen point 1.5 units above the enemy's feet is shifted by half the
					// screen size, which makes the cursor position relative to the screen centre.
					Vector3 ScreenPosition = GM.GameCamera.GetComponent<Camera>().WorldToScreenPoint(new Vector3(EnemyPosition.x, EnemyPosition.y + 1.5f, EnemyPosition.z));
					TargetCursor.transform.localPosition = new Vector3(ScreenPosition.x - Screen.width / 2, ScreenPosition.y - Screen.height / 2, 0);
				}
			}
			
			// At most one shot per frame, since each shot clears WeaponReadyToFire until
			// WeaponDelay passes. Example: with TimesToShootPerSalvo 3 and WeaponDelay 0.2, three
			// shots go out about 0.2 s apart and the fourth ready frame ends the salvo.
			if(FireWhenReady){
				if(WeaponReadyToFire && !Reloading){
					if(TimesFiredInSalvo < TimesToShootPerSalvo){
						WeaponReadyToFire = false;
						if(CurrentClipSize > 0){
							CurrentClipSize--;
							TimesFiredInSalvo++;
							// Every pellet is a separate ray, but the shot takes one round from
							// the clip.
							for(int i=0;i<BulletsPerShot;i++){
								FireWeapon();
							}
							MuzzleFlash.GetComponent<ParticleSystem>().Play();
							// The sound is chosen by weapon id; ids outside 1 to 12 fire silently.
							if(EquippedWeapon == 1){
								GM.SM.PlayPistolSound();	
							}
							if(EquippedWeapon == 2){
								GM.SM.PlayPistolSound();	
							}
							if(EquippedWeapon == 3){
								GM.SM.PlayMagnumPistol();	
							}
							if(EquippedWeapon == 4){
								GM.SM.PlayMagnumPistol();	
							}
							
							if(EquippedWeapon == 5){
								GM.SM.PlayM1Carbine();	
							}
							if(EquippedWeapon == 6){
								GM.SM.PlayTommyGunSound();	
							}
							if(EquippedWeapon == 7){
								GM.SM.PlayTommyGunSound();	
							}
							if(EquippedWeapon == 8){
								GM.SM.PlayTommyGunSound();	
							}
							
							if(EquippedWeapon == 9){
								GM.SM.PlayShotgunSound();	
							}
							if(EquippedWeapon == 10){
								GM.SM.PlayShotgunSound();	
							}
							if(EquippedWeapon == 11){
								GM.SM.PlayShotgunSound();	
							}
							if(EquippedWeapon == 12){
								GM.SM.PlayShotgunSound();	
							}
							
							AmmoInClipLabel.text = "" + CurrentClipSize;
							
							
						}
						
						// An emptied clip starts a reload and drops the rest of the salvo.
						if(CurrentClipSize <= 0){
							Reloading = true;
							FireWhenReady = false;
							TimesFiredInSalvo = 0;
							AmmoInClipLabel.text = "0";
							
						}
					}else{
						TimesFiredInSalvo = 0;
						FireWhenReady = false;
					}
					
				}
			}
			
			if(Reloading){
				// Captured so that the pool debited matches the weapon equipped on this reload
				// frame.
				int CurrentWeapon = EquippedWeapon;
				AmmoInClipLabel.text = "-";
				// The sound plays only on the first reload frame, while the timer is still zero.
				if(ReloadTimer == 0){
					GM.SM.PlayReloading();
				}
				
				ReloadTimer += Time.deltaTime;
				// After one second the clip fills from the matching pool: a full WeaponClipSize if
				// there is enough, else whatever is left. Example: PistolAmmo 5 with clip size 7
				// gives a clip of 5 and a pool of 0. In the tutorial the pool is not debited.
				if(ReloadTimer > 1f){
					ReloadTimer = 0f;
					Reloading = false;
					// Recorded so ReturnClipRounds later credits the right pool when the player
					// switches weapons.
					ClipWeapon = CurrentWeapon;
					
					if(CurrentWeapon == 1 || CurrentWeapon == 2 || CurrentWeapon == 3 || CurrentWeapon == 4){
						if(PistolAmmo >= WeaponClipSize){
							CurrentClipSize = WeaponClipSize;	
						}else{
							CurrentClipSize = PistolAmmo;	
						}
						if(!GM.Tutorial){
							PistolAmmo -= CurrentClipSize;	
						}
						AmmoInInventoryLabel.text = "" + PistolAmmo;
						
					}
					
					if(CurrentWeapon == 5 || CurrentWeapon == 6 || CurrentWeapon == 7 || CurrentWeapon == 8){
						if(RifleAmmo >= WeaponClipSize){
							CurrentClipSize = WeaponClipSize;	
						}else{
							CurrentClipSize = RifleAmmo;	
						}
						if(!GM.Tutorial){
							RifleAmmo -= CurrentClipSize;	
						}
						AmmoInInventoryLabel.text = "" + RifleAmmo;
					}
					
					if(CurrentWeapon == 9 || CurrentWeapon == 10 || CurrentWeapon == 11 || CurrentWeapon == 12){
						if(ShotgunAmmo >= WeaponClipSize){
							CurrentClipSize = WeaponClipSize;	
						}else{
							CurrentClipSize = ShotgunAmmo;	
						}
						if(!GM.Tutorial){
							ShotgunAmmo -= CurrentClipSize;	
						}
						AmmoInInventoryLabel.text = "" + ShotgunAmmo;
					}
					
					AmmoInClipLabel.text = "" + CurrentClipSize;
					// Ammo counts are saved after each completed reload.
					GM.SAVE.SaveGame(false);
				}
				// Runs on every reload frame: with both the pool and the clip empty, the reload is
				// cancelled and a menu offers to switch weapons or buy ammo.
				if(CurrentWeapon == 1 || CurrentWeapon == 2 || CurrentWeapon == 3 || CurrentWeapon == 4){
					if(PistolAmmo <= 0 && CurrentClipSize <= 0){
						Reloading = false;
						ReloadTimer = 0f;
						GM.POPM.NewPopMenu(2,false,4,"You ran out of ammo!\nWould you like to switch weapons or buy ammo?",null,false,"No","yes");
					}
				}
				
				if(CurrentWeapon == 5 || CurrentWeapon == 6 || CurrentWeapon == 7 || CurrentWeapon == 8){
					if(RifleAmmo <= 0 && CurrentClipSize <= 0){
						Reloading = false;
						ReloadTimer = 0f;
						GM.POPM.NewPopMenu(2,false,4,"You ran out of ammo!\nWould you like to switch weapons or buy ammo?",null,false,"No","yes");
					}
				}
				
				if(CurrentWeapon == 9 || CurrentWeapon == 10 || CurrentWeapon == 11 || CurrentWeapon == 12){
					if(ShotgunAmmo <= 0 && CurrentClipSize <= 0){
						Reloading = false;
						ReloadTimer = 0f;
						GM.POPM.NewPopMenu(2,false,4,"You ran out of ammo!\nWould you like to switch weapons or buy ammo?",null,false,"No","yes");
					}
				}
			}
			
			if(!WeaponReadyToFire){
				WeaponDelayTimer += Time.deltaTime;
				if(WeaponDelayTimer > WeaponDelay){
					WeaponDelayTimer = 0;
					WeaponReadyToFire = true;
				}
			}
			
			CheckEnemyInRangeTimer += Time.deltaTime;
			// Visibility rays are cast once per second, so lock-on learns that an enemy lost sight
			// of the player up to a second late.
			if(CheckEnemyInRangeTimer > 1f){
				CheckEnemyInRangeTimer = 0f;
				CheckEnemyVisibility();
			}
		}
	}
	
	/// <summary>
	/// Pins the player to height 0.11 and keeps x and z.
	/// </summary>
	public void SetCorrectYPosition(){
		transform.position = new Vector3(transform.position.x,0.11f,transform.position.z);
	}
	
	/// <summary>
	/// Clears stick input and any queued salvo so nothing carries over into walking mode.
	/// SwitchWeapon(0) hides every weapon model without returning clip rounds; they stay in
	/// CurrentClipSize until the next switch to a real weapon returns them.
	/// </summary>
	public void ExitCombatMode(){
		if(GM.IsInsideBuilding){
			GM.SetCamera(1);
		}else{
			GM.SetCamera(1);
		}
		CombatMode = false;
		Reloading = false;
		
		Lh = 0;
		Lv = 0;
		Rh = 0;
		Rv = 0;
		
		TimesFiredInSalvo = 0;
		FireWhenReady = false;
		
		SwitchWeapon(0);
		
		if(!GM.IsInsideBuilding){
			GM.MiniMap.SetActive(true);	
		}
	}
	
	
	/// <summary>
	/// Starts with Reloading set, so the first clip loads one second after combat begins;
	/// EquipWeapon then shows the model and sets Reloading again through SwitchWeapon.
	/// </summary>
	public void EnterCombatMode(){
		GM.SetCamera(4);
		CombatMode = true;
		Reloading = true;
		
		EquipWeapon();
		
		GM.MiniMap.SetActive(false);
	}
	
	
	public void EquipWeapon(){
		GM.SM.PlayEquipWeapon();
		SwitchWeapon(EquippedWeapon);
	}
	
	/// <summary>
	/// A random point inside the unit circle gives x and y of the direction, and z is 8 plus
	/// Player_Aiming plus WeaponAccuracy, so a higher total narrows the cone. Example: z 9 allows
	/// up to about 6.3 degrees off centre, z 18 about 3.2. The direction is normalized and turned
	/// from local to world space, and the ray reaches RayDistance.
	/// </summary>
	public void FireWeapon(){
		Vector3 point = transform.position;
		point.y += 1.25f;////// waar moet de bullet weggaan vanuit de character
		
		
		Vector3 fwd = Random.insideUnitCircle * 1f;
		fwd.z = 8 + Player_Aiming + WeaponAccuracy;
		fwd = transform.TransformDirection(fwd.normalized);	
		Ray ray = new Ray(point,fwd);
		RaycastHit Hit;
		if(Physics.Raycast(ray, out Hit, RayDistance)){
			// Characters and cars are told apart by tag, and wall, wood, metal and glass surfaces
			// by object name; the last argument of SpawnPooledImpactEffect picks the effect.
			if(Hit.transform.tag == "EnemyGangster"){
				GM.SM.PlayBodyHit();
				GM.SpawnPooledImpactEffect(Hit.point,point,4);
				
				EnemyGangster TempEG = Hit.transform.gameObject.GetComponent<EnemyGangster>();
				// Kill bookkeeping runs before Damage is applied and predicts the death from
				// Health minus WeaponDamage. The gangster's entry is removed from the building
				// list by GangsterIndex, and the lock is dropped.
				if(TempEG.Health - WeaponDamage <= 0 && !TempEG.Dead){
					LockOnTarget = false;
					TargetCursor.transform.position = new Vector3(-100,0,0);
					
					GM.GangstersToKill--;
					for(int i=0;i<CurrentBuilding.EnemyGangsters.Count;i++){
						if(CurrentBuilding.EnemyGangsters[i].GetComponent<EnemyGangster>().GangsterIndex == TempEG.GangsterIndex){
							CurrentBuilding.EnemyGangsters.RemoveAt(i);
							
						}
					}
					
					// The last required kill queues the shootout finish in Update; any other kill
					// pays $10 and saves.
					if(GM.GangstersToKill <= 0){
						FinishShootoutMission = true;
						
						GM.SpawnPooledTextLabel(GM.PlayerGameObject.transform.position,"+30XP",false, false);
					}else{
						GM.SpawnPooledTextLabel(GM.PlayerGameObject.transform.position,"$10",true, false);
						GM.Money += 10;
						GM.UpdateMoneyLabel();
						GM.SAVE.SaveGame(false);
					}
					
				}
				TempEG.Damage(WeaponDamage);
				
			}else if(Hit.transform.tag == "AiPedestrian"){
				GM.SM.PlayBodyHit();
				
				GM.SpawnPooledImpactEffect(Hit.point,point,4);
				AiManager TempAIM = Hit.transform.GetComponent<AiManager>();
				TempAIM.Damage(WeaponDamage);
				GM.SpawnPooledTextLabel(GM.PlayerGameObject.transform.position,"$1",true, false);
				GM.Money += 1;
				GM.UpdateMoneyLabel();
				GM.SAVE.SaveGame(false);
			}else if(Hit.transform.tag == "Police"){
				GM.SM.PlayBodyHit();

				GM.SpawnPooledImpactEffect(Hit.point,point,4);
				AiEnemy TempAE = Hit.transform.GetComponent<AiEnemy>();
				TempAE.Damage(WeaponDamage);
				GM.SpawnPooledTextLabel(GM.PlayerGameObject.transform.position,"$5",true, false);
				GM.Money += 5;
				GM.UpdateMoneyLabel();
				GM.SAVE.SaveGame(false);
			}else if(Hit.transform.tag == "AiCar"){
				GM.SM.PlayBulletImpactMetal();
				GM.SpawnPooledImpactEffect(Hit.point,point,6);
				AiManager TempAIM = Hit.transform.GetComponent<AiManager>();
				TempAIM.Damage(WeaponDamage);
			}else if(Hit.transform.tag == "PlayerCar"){
				GM.SM.PlayBulletImpactMetal();
				GM.SpawnPooledImpactEffect(Hit.point,point,6);
			}else if(Hit.transform.name == "Wall"){
				GM.SM.PlayBulletImpactConcrete();
				GM.SpawnPooledImpactEffect(Hit.point,point,1);
			}else if(Hit.transform.name == "Wood"){
				GM.SM.PlayBulletImpactConcrete();
				GM.SpawnPooledImpactEffect(Hit.point,point,8);
			}else if(Hit.transform.name == "Metal"){
				GM.SM.PlayBulletImpactMetal();
				GM.SpawnPooledImpactEffect(Hit.point,point,6);
			}else if(Hit.transform.name == "Glass"){
				GM.SM.PlayBulletImpactGlass();
				GM.SpawnPooledImpactEffect(Hit.point,point,6);
			}
				
		}
	}
	
	/// <summary>
	/// Presses during a reload are ignored, not queued.
	/// </summary>
	public void FireWeaponButton(){
		GM.SM.PlayClick();
		if(!Reloading){
			FireWhenReady = true;
		}
	}
	
	
	/// <summary>
	/// Each non-null gangster casts a ray from 1.5 units up along its own facing; the length of fwd
	/// has no effect, since Ray keeps only the direction. The gangster sees the player only when
	/// the first object hit is named ThirdPersonController, and a ray that hits nothing leaves
	/// CanSeePlayer unchanged.
	/// </summary>
	public void CheckEnemyVisibility(){
		if(GM.IsInsideBuilding){
			for(int i=0;i<CurrentBuilding.EnemyGangsters.Count;i++){
				if(CurrentBuilding.EnemyGangsters[i] != null){
					Vector3 point = CurrentBuilding.EnemyGangsters[i].transform.position;
					point.y += 1.5f;
					Vector3 fwd = CurrentBuilding.EnemyGangsters[i].transform.TransformDirection(Vector3.forward) * RayDistance;
					RaycastHit Hit;
					Ray ray = new Ray(point,fwd);
					if(Physics.Raycast(ray, out Hit, RayDistance)){
						if(Hit.transform.name == "ThirdPersonController"){
							CurrentBuilding.EnemyGangsters[i].GetComponent<EnemyGangster>().CanSeePlayer = true;
						}else{
							CurrentBuilding.EnemyGangsters[i].GetComponent<EnemyGangster>().CanSeePlayer = false;
						}
					}
				}
			}
		}
	}
	
	
	/// <summary>
	/// UpdateAnimator runs before the translation because it can lower JoystickSpeed through
	/// LimitPlayerSpeed, and that lowered value sets the distance moved this frame.
	/// </summary>
	public void Move(Vector2 move){
		float MoveX = 0;
		float MoveY = 0;
		float MoveRX = 0;
		float MoveRY = 0;
		
		if(move.x != 0){
			MoveX = Mathf.Abs(move.x);
		}
		if(move.y != 0){
			MoveY = Mathf.Abs(move.y);
		}
		if(Rh != 0){
			MoveRX = Mathf.Abs(Rh);	
		}
		if(Rv != 0){
			MoveRY = Mathf.Abs(Rv);
		}
		
		
		
		// Example: Lh 0.6 and Lv -0.6 give 1.2, so a diagonal counts as faster than a full push
		// along one axis.
		JoystickSpeed = Mathf.Abs(MoveX + MoveY);
		float FullRightJoystickSpeed = Mathf.Abs(MoveRX + MoveRY);
		
		UpdateAnimator(move);

		Vector3 v = new Vector3( move.x, 0, move.y );
		// Outside combat the facing follows the stick turned into camera space. In combat it comes
		// from the camera rotation alone, and the translation below uses local axes, so the player
		// strafes while facing the camera's direction.
		if(GM.PM.CombatMode){
			v = GM.GameCamera.transform.rotation * transform.up;
		}else{
			v = GM.GameCamera.transform.rotation * v;
		}

		//turn with walk
		if(v != Vector3.zero && !LockOnTarget){
			Quaternion TargetRotation = Quaternion.LookRotation(v);
			TargetRotation.z = 0;
			TargetRotation.x = 0;
			transform.rotation = Quaternion.Slerp(transform.rotation, TargetRotation, Time.deltaTime * 4f);	
		}
		
		if(GM.PM.CombatMode){
			// A strong right stick push, with summed axes above 0.9, breaks the lock.
			if(FullRightJoystickSpeed > 0.9f){
				LockOnTarget = false;
				TargetCursor.transform.position = new Vector3(-100,0,0);
			}else{
				SkipTargetLockFrame ++;
				if(SkipTargetLockFrame > 5){
					SkipTargetLockFrame = 0;
					if(GM.IsInsideBuilding){
						// Picks the first gangster that sees the player and lies within 50 degrees
						// of the current facing.
						for(int i=0;i<CurrentBuilding.EnemyGangsters.Count;i++){
							if(CurrentBuilding.EnemyGangsters[i].GetComponent<EnemyGangster>().CanSeePlayer){
								
								Quaternion TargetRotation = Quaternion.LookRotation(CurrentBuilding.EnemyGangsters[i].transform.position - transform.position);
								TargetRotation.z = 0;
								TargetRotation.x = 0;
								if(Quaternion.Angle(transform.rotation, TargetRotation) < 50){
									CurrentLockedEnemy = i;
									LockOnTarget = true;
									break;
								}
							}
						}
					}
				}
				// Drops the lock once the locked gangster no longer sees the player; the bound
				// check covers a list shortened by kills.
				if(GM.IsInsideBuilding){
					if(CurrentLockedEnemy < CurrentBuilding.EnemyGangsters.Count){
						if(CurrentBuilding.EnemyGangsters[CurrentLockedEnemy] != null){
							if(!CurrentBuilding.EnemyGangsters[CurrentLockedEnemy].GetComponent<EnemyGangster>().CanSeePlayer){
								LockOnTarget = false;
								TargetCursor.transform.position = new Vector3(-100,0,0);
							}
						}
					}
				}
			}
		}
		
		//pos + rot
		if(!GM.PM.CombatMode){
			// Out of combat the player only moves forward, having been turned toward the stick:
			// MoveSpeed 6 at a walking JoystickSpeed of 0.5 gives 3 units per second.
			transform.Translate(Vector3.forward * (MoveSpeed * JoystickSpeed) * Time.deltaTime);	
		}else{
			transform.Translate(new Vector3(move.x,0,move.y) * (MoveSpeed * JoystickSpeed) * Time.deltaTime);
		}
		
		//camera follow player and reattatch to Y rotation
		if(Rh != 0 && Rv != 0 ){
			ResetCameraToBackTimer = 0f;
			GM.GameCamera.FollowPlayer = true;
		}else{
			if(!GM.PM.CombatMode){
				CameraResetToBackposition = true;
			}
		}
	}
	
	
	/// <summary>
	/// Sets the idle flag for the equipped weapon group, and shows the combat controls only in
	/// combat with a weapon id from 1 to 12.
	/// </summary>
	public void SetIdle(){
		if(GM.PM.CombatMode){
			if(EquippedWeapon == 1 || EquippedWeapon == 2 || EquippedWeapon == 3 || EquippedWeapon == 4){
				TPC.m_Animator.SetBool("PistolIdle", true);
				GM.CombatControls.SetActive(true);
			}else if(EquippedWeapon == 5 || EquippedWeapon == 6 || EquippedWeapon == 7 || EquippedWeapon == 8){
				TPC.m_Animator.SetBool("RifleIdle", true);
				GM.CombatControls.SetActive(true);
			}else if(EquippedWeapon == 9 || EquippedWeapon == 10 || EquippedWeapon == 11 || EquippedWeapon == 12){
				TPC.m_Animator.SetBool("RifleIdle", true);
				GM.CombatControls.SetActive(true);
			}else{
				TPC.m_Animator.SetBool("Idle", true);
				GM.CombatControls.SetActive(false);
			}
			
			
		}else{
			TPC.m_Animator.SetBool("Idle", true);
			GM.CombatControls.SetActive(false);
		}
	}  
	
	/// <summary>
	/// Clears every flag first, so at most one movement flag is set each frame. Out of combat the
	/// player runs outdoors when not tired and the stick sum is above 0.8, which drains stamina;
	/// otherwise walks, capped by LimitPlayerSpeed(0.5), and refills stamina. In combat the stick
	/// direction picks a strafe, forward or backward animation for the weapon group.
	/// </summary>
	private void UpdateAnimator(Vector3 move)
    {
		TurnOffAllAnimations();
		
		bool SwitchToRunning = false;
		
		if(!GM.PM.CombatMode){
			if (JoystickSpeed == 0)
	        {
				SetIdle();
				TPC.m_Animator.speed = 1f;
				
				// Idle refills stamina at one unit per second up to TotalStamina.
				Stamina += Time.deltaTime;
				if(Stamina >= TotalStamina){
					Stamina = TotalStamina;
	        	}
				UIS.value = (Stamina / TotalStamina);
				FadeInStaminaBar = false;
	        }else{
				if(!GM.IsInsideBuilding){
					if(!PlayerTired){
						//run...  if joystick > 0.8
						if(JoystickSpeed > 0.8f){
							//The joystick is almost fully pressed and we are walking forward or backward, set 'running' to true
							if(move.y > 0 || move.y < 0 || move.x > 0 || move.x < 0){
								TPC.m_Animator.SetBool("Run", true);
								TPC.m_Animator.speed = 1f;
								
								Stamina -= Time.deltaTime;
								// The low energy sound plays once, when stamina first reaches
								// zero.
								if(Stamina <= 0 && !PlayerTired){
									GM.SM.PlayLowEnergy();
									PlayerTired = true;
				        		}
								UIS.value = (Stamina / TotalStamina);
								FadeInStaminaBar = true;
								SwitchToRunning = true;
				        	}
						}
					}
				}
			        
		        if(!SwitchToRunning){
					if(move.y > 0 || move.y < 0 || move.x > 0 || move.x < 0){
		        	    TPC.m_Animator.SetBool("Walk", true);
						
						LimitPlayerSpeed(0.5f);
						Stamina += Time.deltaTime;
				        if(Stamina >= TotalStamina){
				        	Stamina = TotalStamina;
				        }
						UIS.value = (Stamina / TotalStamina);
						FadeInStaminaBar = false;
					}
				}
	        }
		}else{
			if (JoystickSpeed == 0)
	        {    
		        SetIdle();
				TPC.m_Animator.speed = 1f;
			}else{
				// Sideways counts only while the forward axis stays within 0.3 of zero; positive x
				// sets the StrafeLeft flag and negative x the StrafeRight flag.
				if(move.x > 0 && move.y < 0.3 && move.y > -0.3){
					if(GM.PM.CombatMode){
						if(EquippedWeapon == 1 || EquippedWeapon == 2 || EquippedWeapon == 3 || EquippedWeapon == 4){
							TPC.m_Animator.SetBool("PistolStrafeLeft", true);
							LimitPlayerSpeed(3f);
						}else if(EquippedWeapon == 5 || EquippedWeapon == 6 || EquippedWeapon == 7 || EquippedWeapon == 8){
							TPC.m_Animator.SetBool("RifleStrafeLeft", true);	
							LimitPlayerSpeed(3f);
						}else if(EquippedWeapon == 9 || EquippedWeapon == 10 || EquippedWeapon == 11 || EquippedWeapon == 12){
							TPC.m_Animator.SetBool("RifleStrafeLeft", true);	
							LimitPlayerSpeed(3f);
						}
					}
					TPC.m_Animator.speed = 1f;
				}else if(move.x < 0 && move.y < 0.3 && move.y > -0.3){
					if(GM.PM.CombatMode){
						if(EquippedWeapon == 1 || EquippedWeapon == 2 || EquippedWeapon == 3 || EquippedWeapon == 4){
							TPC.m_Animator.SetBool("PistolStrafeRight", true);
							LimitPlayerSpeed(3f);
						}else if(EquippedWeapon == 5 || EquippedWeapon == 6 || EquippedWeapon == 7 || EquippedWeapon == 8){
							TPC.m_Animator.SetBool("RifleStrafeRight", true);	
							LimitPlayerSpeed(3f);
						}else if(EquippedWeapon == 9 || EquippedWeapon == 10 || EquippedWeapon == 11 || EquippedWeapon == 12){
							TPC.m_Animator.SetBool("RifleStrafeRight", true);	
							LimitPlayerSpeed(3f);
						}
					}
					TPC.m_Animator.speed = 1f;
				}else if(move.y > 0){
					if(GM.PM.CombatMode){
						if(EquippedWeapon == 1 || EquippedWeapon == 2 || EquippedWeapon == 3 || EquippedWeapon == 4){
					        TPC.m_Animator.SetBool("PistolWalk", true);
							LimitPlayerSpeed(3f);
						}else if(EquippedWeapon == 5 || EquippedWeapon == 6 || EquippedWeapon == 7 || EquippedWeapon == 8){
					        TPC.m_Animator.SetBool("RifleWalk", true);
							LimitPlayerSpeed(3f);
						}else if(EquippedWeapon == 9 || EquippedWeapon == 10 || EquippedWeapon == 11 || EquippedWeapon == 12){
					        TPC.m_Animator.SetBool("RifleWalk", true);
							LimitPlayerSpeed(3f);
						}
					}
					TPC.m_Animator.speed = 1f;
				}else if(move.y < 0f){
					if(GM.PM.CombatMode){
						if(EquippedWeapon == 1 || EquippedWeapon == 2 || EquippedWeapon == 3 || EquippedWeapon == 4){
					        TPC.m_Animator.SetBool("PistolWalkBackwards", true);
						}else if(EquippedWeapon == 5 || EquippedWeapon == 6 || EquippedWeapon == 7 || EquippedWeapon == 8){
					        TPC.m_Animator.SetBool("RifleWalkBackwards", true);
						}else if(EquippedWeapon == 9 || EquippedWeapon == 10 || EquippedWeapon == 11 || EquippedWeapon == 12){
					        TPC.m_Animator.SetBool("RifleWalkBackwards", true);
						}
					}
				    // Backward walking is capped at 0.5 for every weapon group, below the cap of 3
				    // used for strafing and walking forward.
				    LimitPlayerSpeed(0.5f);
				}
			}
		}
    }
	
	/// <summary>
	/// Halves JoystickSpeed, caps it at Speed and sets the animation speed to the result plus 0.2.
	/// Example: 1.4 halves to 0.7, is capped to 0.5 and plays at 0.7; with a cap of 3, a full push
	/// of 1 just halves to 0.5.
	/// </summary>
	void LimitPlayerSpeed(float Speed){
		JoystickSpeed *= 0.5f;
		if(JoystickSpeed > Speed){
			JoystickSpeed = Speed;	
		}
		if(Speed > 0){
	     	TPC.m_Animator.speed = JoystickSpeed + 0.2f;
		}
	}
	
	/// <summary>
	/// Building type 2 also shows an advertisement, hides the enter/exit texture and switches to
	/// camera 3. Setting BuildingWaitToMove and clearing CanEnterExitBuilding freezes movement for
	/// one second and blocks other building triggers for three.
	/// </summary>
	public void AcceptEnterBuilding(){
		if(CurrentBuilding.BuildingType == 2){
			GM.ShowAdvertisement();
			GM.EnterExitTexture.transform.gameObject.SetActive(false);
			GM.SetCamera(3);
		}
		
		CurrentBuilding.EnterBuilding(false);

		GM.IsInsideBuilding = true;
		BuildingWaitToMove = true;
		
		CanEnterExitBuilding = false;
		
		GM.EnterExitCombatModeTexture.gameObject.SetActive(false);
	}
	
	void OnCollisionEnter(Collision other){
		
	}
	
	/// <summary>
	/// Each check below is independent of the others; most are gated by CanEnterExitBuilding,
	/// combat mode, the tutorial or an active mission.
	/// </summary>
	public void OnTriggerEnter(Collider other){
		
		// The pickup pays $25, saves and removes the suitcase.
		if(other.name == "Suitcase"){
			GM.SM.PlayEarnedMoney();
			GM.SpawnPooledTextLabel(GM.PlayerGameObject.transform.position,"$25",true, false);
			GM.Money += 25;
			GM.UpdateMoneyLabel();
			GM.SAVE.SaveGame(false);
			Destroy(other.gameObject);
		}
		
		if(other.name == "PhoneBoothMissions" && !CombatMode){
			TurnOffAllAnimations();
			SetIdle();
			GM.ShowMissionsMenu();
		}
		
		// Stores the garage as CurrentBuilding before the prompt, since AcceptEnterBuilding and
		// ExitCurrentBuilding act on CurrentBuilding.
		if(other.name == "GarageEntrance" && CanEnterExitBuilding && !CombatMode && !GM.Tutorial){
			
			CurrentBuilding = other.GetComponent<BuildingScript>();
			GM.POPM.NewPopMenu(2,false,10,"Do you want to enter the garage?\nIn the garage you can view all the cars.\nIf you buy a new car it will replace your current car.",null,false, "" , "");
			
		}
		
		if(other.tag == "Building" && CanEnterExitBuilding && !GM.HasMission && !CombatMode && !GM.Tutorial){
			
			CurrentBuilding = other.GetComponent<BuildingScript>();
			// A building not owned by 1 starts a takeover shootout, and Update hands it to owner 1
			// when that mission finishes.
			if(CurrentBuilding.OwnedBy != 1){
				GM.BuildingTakeOver = true;
				GM.StartMission_Shootout();
			}else{
				AcceptEnterBuilding();	
			}
			
		}
		
		if(other.name == "ExitBuildingArea" && CanEnterExitBuilding && !GM.HasMission){
			ExitCurrentBuilding();
		}
		
		if(other.name == "StartMission_StealCar" && !GM.HasMission && !EnteredMissionArea){
			EnteredMissionArea = true;
			GM.StartMission_StealCar();
		}
		
		if(other.name == "StartMission_Package" && !GM.HasMission && !EnteredMissionArea){
			EnteredMissionArea = true;
			GM.StartMission_Package();
		}

        
		if(other.name == "StartMission_ShootoutRestaurant" || other.name == "StartMission_ShootoutBar"){
			if(!GM.HasMission && !EnteredMissionArea){
				EnteredMissionArea = true;
				GM.StartMission_Shootout();
			}
		}
		
		//Package mission	
		if(GM.HasMission){
			if(!GM.HasPackage){
				if(other.name == "Package_1(Clone)" || other.name == "Package_2(Clone)" || other.name == "Package_3(Clone)" || 
				other.name == "Package_4(Clone)" || other.name == "Package_5(Clone)" || other.name == "Package_6(Clone)" ||
				other.name == "Package_7(Clone)" || other.name == "Package_8(Clone)" || other.name == "Package_9(Clone)" ||
				other.name == "Package_10(Clone)" || other.name == "Package_11(Clone)" || other.name == "Package_12(Clone)"){
					Destroy(other.gameObject);
					GM.PackageDeliverySpot.SetActive(false);
					
					// Random.Range with ints excludes the upper bound, so any index of the array
					// can be picked and none past its end.
					GM.PackageDeliverySpot = GM.PackageSpawnArray[Random.Range(0,GM.PackageSpawnArray.Length)];
					GM.PackageDeliverySpot.SetActive(true);
					
					GM.HasPackage = true;
					
					GM.POPM.NewPopMenu(2,true,0,"Well done!\nYou got the package.\nNow deliver the package to get paid!",null,false,"" , "");

					

					GM.AI.CheckMission();
				}
			}
			if(GM.HasPackage){
				if(other.tag == "PackageSpawnPoint"){
					GM.PackageDeliverySpot.SetActive(false);
					GM.FinishMission();
				}
			}
		}
		
		// Each car spot clears CanEnterExitBuilding even for the owned car, so standing on the
		// spot cannot repeat the prompt until Update restores the flag three seconds later. The
		// popup id is 100 plus the car number.
		if(other.name == "GarageBuyCar_1" && CanEnterExitBuilding){
			if(OwnedCar != 1){
				GM.POPM.NewPopMenu(2,false,101,"Do you want to buy this car?\nIt costs $" + GM.CarBuyPrice_1,null,false,"" , "");
			}
			CanEnterExitBuilding = false;
		}
		if(other.name == "GarageBuyCar_2" && CanEnterExitBuilding){
			if(OwnedCar != 2){
				GM.POPM.NewPopMenu(2,false,102,"Do you want to buy this car?\nIt costs $" + GM.CarBuyPrice_2,null,false,"" , "");
			}
			CanEnterExitBuilding = false;
		}
		if(other.name == "GarageBuyCar_3" && CanEnterExitBuilding){
			if(OwnedCar != 3){
				GM.POPM.NewPopMenu(2,false,103,"Do you want to buy this car?\nIt costs $" + GM.CarBuyPrice_3,null,false,"" , "");
			}
			CanEnterExitBuilding = false;
		}
		if(other.name == "GarageBuyCar_4" && CanEnterExitBuilding){
			if(OwnedCar != 4){
				GM.POPM.NewPopMenu(2,false,104,"Do you want to buy this car?\nIt costs $" + GM.CarBuyPrice_4,null,false,"" , "");
			}
			CanEnterExitBuilding = false;
		}
		if(other.name == "GarageBuyCar_5" && CanEnterExitBuilding){
			if(OwnedCar != 5){
				GM.POPM.NewPopMenu(2,false,105,"Do you want to buy this car?\nIt costs $" + GM.CarBuyPrice_5,null,false,"" , "");
			}
			CanEnterExitBuilding = false;
		}
		if(other.name == "GarageBuyCar_6" && CanEnterExitBuilding){
			if(OwnedCar != 6){
				GM.POPM.NewPopMenu(2,false,106,"Do you want to buy this car?\nIt costs $" + GM.CarBuyPrice_6,null,false,"" , "");
			}
			CanEnterExitBuilding = false;
		}
		if(other.name == "GarageBuyCar_7" && CanEnterExitBuilding){
			if(OwnedCar != 7){
				GM.POPM.NewPopMenu(2,false,107,"Do you want to buy this car?\nIt costs $" + GM.CarBuyPrice_7,null,false,"" , "");
			}
			CanEnterExitBuilding = false;
		}
		if(other.name == "GarageBuyCar_8" && CanEnterExitBuilding){
			if(OwnedCar != 8){
				GM.POPM.NewPopMenu(2,false,108,"Do you want to buy this car?\nIt costs $" + GM.CarBuyPrice_8,null,false,"" , "");
			}
			CanEnterExitBuilding = false;
		}
		if(other.name == "GarageBuyCar_9" && CanEnterExitBuilding){
			if(OwnedCar != 9){
				GM.POPM.NewPopMenu(2,false,109,"Do you want to buy this car?\nIt costs $" + GM.CarBuyPrice_9,null,false,"" , "");
			}
			CanEnterExitBuilding = false;
		}
		if(other.name == "GarageBuyCar_10" && CanEnterExitBuilding){
			if(OwnedCar != 10){
				GM.POPM.NewPopMenu(2,false,110,"Do you want to buy this car?\nIt costs $" + GM.CarBuyPrice_10,null,false,"" , "");
			}
			CanEnterExitBuilding = false;
		}
		if(other.name == "GarageBuyCar_11" && CanEnterExitBuilding){
			if(OwnedCar != 11){
				GM.POPM.NewPopMenu(2,false,111,"Do you want to buy this car?\nIt costs $" + GM.CarBuyPrice_11,null,false,"" , "");
			}
			CanEnterExitBuilding = false;
		}
		if(other.name == "GarageBuyCar_12" && CanEnterExitBuilding){
			if(OwnedCar != 12){
				GM.POPM.NewPopMenu(2,false,112,"Do you want to buy this car?\nIt costs $" + GM.CarBuyPrice_12,null,false,"" , "");
			}
			CanEnterExitBuilding = false;
		}
		if(other.name == "GarageBuyCar_13" && CanEnterExitBuilding){
			if(OwnedCar != 13){
				GM.POPM.NewPopMenu(2,false,113,"Do you want to buy this car?\nIt costs $" + GM.CarBuyPrice_13,null,false,"" , "");
			}
			CanEnterExitBuilding = false;
		}
		if(other.name == "GarageBuyCar_14" && CanEnterExitBuilding){
			if(OwnedCar != 14){
				GM.POPM.NewPopMenu(2,false,114,"Do you want to buy this car?\nIt costs $" + GM.CarBuyPrice_14,null,false,"" , "");
			}
			CanEnterExitBuilding = false;
		}
		if(other.name == "GarageBuyCar_15" && CanEnterExitBuilding){
			if(OwnedCar != 15){
				GM.POPM.NewPopMenu(2,false,115,"Do you want to buy this car?\nIt costs $" + GM.CarBuyPrice_15,null,false,"" , "");
			}
			CanEnterExitBuilding = false;
		}
		
	}
	
	
	
	/// <summary>
	/// Mirrors AcceptEnterBuilding: it freezes movement for one second, blocks triggers for three
	/// and resets the visibility timer. GM.NextSerieMission is called whenever CurrentMissionSerie
	/// is not empty.
	/// </summary>
	public void ExitCurrentBuilding(){
		
		if(CurrentBuilding.BuildingType == 2){
			GM.ShowAdvertisement();
			GM.EnterExitTexture.transform.gameObject.SetActive(true);
			GM.GameCamera.GetComponent<GameCameraScript>().SetBehind = false;
		}
		
		CurrentBuilding.ExitBuilding();

		GM.IsInsideBuilding = false;
		BuildingWaitToMove = true;
		
		CheckEnemyInRangeTimer = 0f;
		CanEnterExitBuilding = false;
		
		GM.EnterExitCombatModeTexture.gameObject.SetActive(true);
		
		
		
		//When Mission is Finished check if there is a next mission
		if(GM.CurrentMissionSerie.Length > 0){
			GM.NextSerieMission();
		}
	}
	
	/// <summary>
	/// Every movement and weapon flag is cleared, so callers afterward set only the one they need.
	/// </summary>
	public void TurnOffAllAnimations(){
		TPC.m_Animator.SetBool("Walk", false);
        TPC.m_Animator.SetBool("WalkBack", false);
        TPC.m_Animator.SetBool("Run", false);
        TPC.m_Animator.SetBool("TurnLeft", false);
        TPC.m_Animator.SetBool("TurnRight", false);
		TPC.m_Animator.SetBool("Die", false);
		TPC.m_Animator.SetBool("Idle", false);
		TPC.m_Animator.SetBool("PistolIdle", false);
		TPC.m_Animator.SetBool("PistolWalk", false);
		TPC.m_Animator.SetBool("PistolStrafeLeft", false);
		TPC.m_Animator.SetBool("PistolStrafeRight", false);
		TPC.m_Animator.SetBool("RifleIdle", false);
		TPC.m_Animator.SetBool("RifleWalk", false);
		TPC.m_Animator.SetBool("RifleStrafeLeft", false);
		TPC.m_Animator.SetBool("RifleStrafeRight", false);
		TPC.m_Animator.SetBool("EnterCar", false);
		TPC.m_Animator.SetBool("PistolWalkBackwards", false);
		TPC.m_Animator.SetBool("RifleWalkBackwards", false);
	}

	
	
	
	
	/// <summary>
	/// Hides all twelve models, then shows the one for Weapon and takes its MuzzleFlash child. For
	/// ids 1 to 12, the rounds left in the clip go back to the pool they came from, the clip is
	/// emptied and a reload starts. Example: with 3 pistol rounds left, a switch to weapon 5 adds 3
	/// to PistolAmmo, then the reload fills from RifleAmmo. Id 0 only hides the models.
	/// </summary>
	public void SwitchWeapon(int Weapon){
		Debug.Log("Switch weapon");
		Pistol1.SetActive(false);
		Pistol2.SetActive(false);
		Pistol3.SetActive(false);
		Pistol4.SetActive(false);
		Rifle1.SetActive(false);
		Rifle2.SetActive(false);
		Rifle3.SetActive(false);
		Rifle4.SetActive(false);
		Shotgun1.SetActive(false);
		Shotgun2.SetActive(false);
		Shotgun3.SetActive(false);
		Shotgun4.SetActive(false);
		
		if(Weapon == 0){
			
		}
		if(Weapon == 1){
			Pistol1.SetActive(true);
			MuzzleFlash = Pistol1.transform.Find("MuzzleFlash").gameObject;
		}
		if(Weapon == 2){
			Pistol2.SetActive(true);
			MuzzleFlash = Pistol2.transform.Find("MuzzleFlash").gameObject;
		}
		if(Weapon == 3){
			Pistol3.SetActive(true);
			MuzzleFlash = Pistol3.transform.Find("MuzzleFlash").gameObject;
		}
		if(Weapon == 4){
			Pistol4.SetActive(true);
			MuzzleFlash = Pistol4.transform.Find("MuzzleFlash").gameObject;
		}
		
		if(Weapon == 5){
			Rifle1.SetActive(true);
			MuzzleFlash = Rifle1.transform.Find("MuzzleFlash").gameObject;
		}
		if(Weapon == 6){
			Rifle2.SetActive(true);
			MuzzleFlash = Rifle2.transform.Find("MuzzleFlash").gameObject;
		}
		if(Weapon == 7){
			Rifle3.SetActive(true);
			MuzzleFlash = Rifle3.transform.Find("MuzzleFlash").gameObject;
		}
		if(Weapon == 8){
			Rifle4.SetActive(true);
			MuzzleFlash = Rifle4.transform.Find("MuzzleFlash").gameObject;
		
		}
		
		
		if(Weapon == 9){
			Shotgun1.SetActive(true);
			MuzzleFlash = Shotgun1.transform.Find("MuzzleFlash").gameObject;
		}
		if(Weapon == 10){
			Shotgun2.SetActive(true);
			MuzzleFlash = Shotgun2.transform.Find("MuzzleFlash").gameObject;
		}
		if(Weapon == 11){
			Shotgun3.SetActive(true);
			MuzzleFlash = Shotgun3.transform.Find("MuzzleFlash").gameObject;
		}
		if(Weapon == 12){
			Shotgun4.SetActive(true);
			MuzzleFlash = Shotgun4.transform.Find("MuzzleFlash").gameObject;
		}

		if(Weapon == 1 || Weapon == 2 || Weapon == 3 || Weapon == 4){
			GM.WI.SetWeaponInformation(Weapon, true);
			// ReturnClipRounds must run before CurrentClipSize is zeroed, or those rounds would be
			// lost.
			ReturnClipRounds();
			CurrentClipSize = 0;
			Reloading = true;
		}
		if(Weapon == 5 || Weapon == 6 || Weapon == 7 || Weapon == 8){
			GM.WI.SetWeaponInformation(Weapon, true);
			ReturnClipRounds();
			CurrentClipSize = 0;
			Reloading = true;
		}
		if(Weapon == 9 || Weapon == 10 || Weapon == 11 || Weapon == 12){
			GM.WI.SetWeaponInformation(Weapon, true);
			ReturnClipRounds();
			CurrentClipSize = 0;
			Reloading = true;
		}
	}
	
	/// <summary>
	/// ClipWeapon up to 4 credits pistols, 5 to 8 rifles and anything higher shotguns; its start
	/// value, 0, counts as pistol.
	/// </summary>
	void ReturnClipRounds(){
		if(ClipWeapon <= 4){
			PistolAmmo += CurrentClipSize;
		}else if(ClipWeapon <= 8){
			RifleAmmo += CurrentClipSize;
		}else{
			ShotgunAmmo += CurrentClipSize;
		}
	}
	
	
	
	
	
}
