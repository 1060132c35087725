/*
 * Each Update while the game is not paused, a 2-second timer gates two checks: despawning when
 * farther than 80 units from the player, and, while alive, a forward sight raycast that sets
 * CanSeePlayer. Every unpaused frame a living enemy turns toward the player character and, while
 * CanSeePlayer holds, calls FireWeapon once per second. FireWeapon plays a weapon sound, casts one
 * spread ray, and applies effects by what it hits: armor or health loss for the player, a full
 * bust when health runs out, or damage through AiManager for pedestrians and AI cars. Damage
 * lowers Health and runs the death effects once.
 */
using UnityEngine;

/// <summary>
/// Script managing enemies
/// </summary>

public class AiEnemy : MonoBehaviour
{
                /// <summary>
                /// Look at GameManager.cs for more details
                /// </summary>
	public GameManager GM;
	public bool Dead;
	public bool CanSeePlayer;
	[HideInInspector]
	public GameObject MuzzleFlash;
		/// <summary>
		/// enemy's health
		/// </summary>
	public int Health = 1;
		/// <summary>
		/// enemy's weapon
		/// </summary>
	public int Weapon = 1;
	private Animation A;
	private float ReloadTimer;

			/// <summary>
			/// Starting at 10 rather than 0 passes the 2-second check on the first unpaused frame,
			/// so sight and distance are tested at once.
			/// </summary>
			private float CheckRayCastTimer = 10.0f;
	
	private void Start()
	{
		A = GetComponent<Animation>();
		MuzzleFlash = transform.Find("MuzzleFlash").gameObject;
		A.Play("GunIdle");
		A.wrapMode = WrapMode.Loop;
	}

	private void Update()
	{
		if(!GM.Paused)
		{
			CheckRayCastTimer += Time.deltaTime;
 
		    if (CheckRayCastTimer > 2f)
		    {
                CheckRayCastTimer = 0f;

                if (Vector3.Distance(transform.position, GM.PlayerGameObject.transform.position) > 80f)
				{				
					// The wanted-level icons are rebuilt from the lowered count, e.g. 3 cops
					// becoming 2 leaves icons 1 and 2 shown.
					GM.CopsSpawned -= 1;
					
				        GM.WantedLevel_1.SetActive(false);
						GM.WantedLevel_2.SetActive(false);
						GM.WantedLevel_3.SetActive(false);
					
						if(GM.CopsSpawned >= 1) { GM.WantedLevel_1.SetActive(true);}
						if(GM.CopsSpawned >= 2) { GM.WantedLevel_2.SetActive(true);}
						if(GM.CopsSpawned >= 3) { GM.WantedLevel_3.SetActive(true);}
						
				    Destroy(this.gameObject);
				}

              if(!Dead)
              { 
                //Fire a Raycast in front of cop. It hits the player etc. so then he can see the player and will start attacking

				Vector3 Pos = transform.position;
				// A miss leaves CanSeePlayer unchanged, so only a ray that hits something updates
				// it.
				Pos.y += 1.5f;
				
                Vector3 fwd = transform.TransformDirection(Vector3.forward);
                fwd *= 50f; //raycast distance        
                RaycastHit Hit; // Declare hit object for raycast
				
                Ray SightRay = new Ray(Pos, fwd);   
                if (Physics.Raycast(SightRay, out Hit, 50f))
                {
					//If raycast hits something, run this code
                    if(Hit.transform.name == "ThirdPersonController")
                    {
                        CanSeePlayer = true;
                    }
                    else
                    {
						CanSeePlayer = false;
                    }		
                }	
              }

			 }

              if(!Dead)
              {  
                //Lerp Toward player
                Quaternion Rot = Quaternion.LookRotation(GM.PlayerCharacter.transform.position - transform.position);
                // Zeroing x and z keeps only the turn about the vertical axis, so the enemy faces
                // the player without tilting.
                Rot.z = 0;
                Rot.x = 0;
                transform.rotation = Quaternion.Slerp(transform.rotation, Rot, Time.deltaTime * 8.0f);
				
                //Reload timer for enemies
                if(CanSeePlayer)
                {
                    // ReloadTimer advances only while the player is seen and keeps its value
                    // otherwise, so shots come at most once per second.
                    ReloadTimer += Time.deltaTime;
                    if(ReloadTimer > 1f)
                    {
                    ReloadTimer = 0f;
					FireWeapon();
                    }
                }				
			}

		}
	}

	public void Damage(int Dam)
	{
		Health -= Dam;
        Debug.Log("AI took damage! Health remaining: " + Health);
		
		if(Health <= 0) 
		{
			// The Dead check makes the death sound and animation play once, even though later hits
			// keep lowering Health below zero.
			if(!Dead) 
			{
				GM.SM.PlayDeath();
				A.Play("Dead");
				A.wrapMode = WrapMode.ClampForever;
				Dead = true;
			}
		}
	}
	
	public void FireWeapon()
	{
		if(Weapon == 1)
		{
		GM.SM.PlayPistolSound();
		}
		
		if(Weapon == 2)
		{
		GM.SM.PlayTommyGunSound();
		}
		
		if(Weapon == 3)
		{
		GM.SM.PlayShotgunSound();
		}
		
			      //Bullet spread and damage
                    int BulletDamage = Random.Range(1, 5);
				 	MuzzleFlash.GetComponent<ParticleSystem>().Play();
		
				 	Vector3 Pos = transform.position;
					Pos.y += 1.5f;
		
                    // A random point within radius 1.5 placed at depth 15 and normalized gives a
                    // direction at most about 5.7 degrees off forward.
                    Vector3 BulletSpreadPos = Random.insideUnitCircle * 1.5f;
					BulletSpreadPos.z = 15f;
					BulletSpreadPos = transform.TransformDirection(BulletSpreadPos.normalized);
		
                    Ray BulletRay = new Ray(Pos, BulletSpreadPos);   
        
		            RaycastHit Hit; // Declare hit object for raycast
			if (Physics.Raycast(BulletRay, out Hit, 50f))
            {
                    if(Hit.transform.name == "ThirdPersonController")
                    {
					GM.SM.PlayBodyHit();
						
					 // Armor takes the whole bullet while any remains, e.g. armor 2 and damage 4
					 // gives armor 0 with health untouched.
					 if(GM.PM.BodyArmor > 0)
					 {
						GM.PM.BodyArmor -= BulletDamage;
						if(GM.PM.BodyArmor < 0)
						{
						GM.PM.BodyArmor = 0;
						}
						   
					 }
					 else
					 {
						 // In the tutorial health is not lowered, but the impact effect and the
						 // zero-health check still run.
						 if(!GM.Tutorial)
						 {
						 GM.PM.PlayerHealth -= BulletDamage;
						 }
						
						 GM.SpawnPooledImpactEffect(Hit.point, Pos, 4);
					   
					 if(GM.PM.PlayerHealth <= 0)
					 {
					 	// Health is refilled to 95 plus 5 per Player_Health level, e.g. level 2
					 	// gives 105.
					 	GM.PM.PlayerHealth = 95 + GM.PM.Player_Health*5;
						
					 	GM.SM.PlayDeath();
					 	GameObject [] TheCops = GameObject.FindGameObjectsWithTag("Police");
						for(int i = 0; i < TheCops.Length; i++)
						{
					     if (TheCops[i].gameObject != null)
					     {
					      Destroy(TheCops[i].gameObject);
					     }
						}
						
						GM.SpawnPooledTextLabel(GM.PlayerGameObject.transform.position, "-$50", true, false);
						GM.Money -= 50;
						if(GM.Money < 0) 
						{
							GM.Money = 0;
						}
						GM.UpdateMoneyLabel();
						GM.SAVE.SaveGame(false);
						GM.WantedLevel_1.SetActive(false);
						GM.WantedLevel_2.SetActive(false);
						GM.WantedLevel_3.SetActive(false);
						GM.CopsSpawned = 0;
						GM.POPM.NewPopMenu(2, true, 0, "Busted!\nYou have been shot too many times.");
					 }
					 }
                    }

                    else if(Hit.transform.name == "Wall")
                    {
					  GM.SpawnPooledImpactEffect(Hit.point, Pos, 1);
                    }
				
					else if(Hit.transform.tag == "AiPedestrian") 
					{
						GM.SM.PlayBodyHit();
					    GM.SpawnPooledImpactEffect(Hit.point, Pos, 4);
						// Pedestrian hits also award the player $1 and save the game; AI car hits
						// only deal damage.
						AiManager AIMAN = Hit.transform.GetComponent<AiManager>();
						AIMAN.Damage(BulletDamage);
						GM.SpawnPooledTextLabel(GM.PlayerGameObject.transform.position, "$1", true, false);
						GM.Money += 1;
						GM.UpdateMoneyLabel();
						GM.SAVE.SaveGame(false);
					}
					
					
					else if(Hit.transform.tag == "AiCar") 
					{
						GM.SM.PlayBulletImpactMetal();
						GM.SpawnPooledImpactEffect(Hit.point, Pos, 6);
						AiManager AIMAN = Hit.transform.GetComponent<AiManager>();
						AIMAN.Damage(BulletDamage);
					}
					else if(Hit.transform.tag == "PlayerCar")
					{
						GM.SM.PlayBulletImpactMetal();
						GM.SpawnPooledImpactEffect(Hit.point, Pos, 6);
					}
            }		
	}
}
