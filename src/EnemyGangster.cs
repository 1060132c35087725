/*
 * Drives one spawned enemy. Each unpaused frame it turns toward the player, and while CanSeePlayer
 * is true it fires whenever its timer passes a delay randomized by a quarter either way at start.
 * A shot casts one ray from 1.5 units up with random spread, drains body armor before health, and
 * opens the failure menu when health reaches 0. Damage lowers the gangster's own health; on the
 * first drop to 0 or below it plays death, turns off the colliders, disables this script so Update
 * stops, and starts the die animation.
 */
using UnityEngine;

public class EnemyGangster : MonoBehaviour
{
	public GameManager GM;
	
	public int Health = 2;
	public bool CanSeePlayer = false;
	public bool Dead = false;
	public GameObject Colliders;
	
	public GameObject Character;
	
	[HideInInspector]
	public Animator GangsterAnimator;
	[HideInInspector]
	public int GangsterIndex;
	
	public int CurrentWeapon = 1; //1 = Colt M1911, 2 = Thompson M1 G.gun, 3 = Remington m870 Shotgun
	private float ShootingTimer = 0;
	public float ShootingTimerDelay = 1;
	public GameObject Pistol;
	public GameObject Shotgun;
	public GameObject TommyGun;
	
	[HideInInspector]
	public GameObject MuzzleFlash;
	
	void Start ()
	{
		// Integer Random.Range(1,3) yields 1 or 2, which selects the pistol or the tommy gun.
		CurrentWeapon = Random.Range(1,3);
		GangsterAnimator = Character.GetComponent<Animator>();
		GangsterAnimator.SetBool("Idle", false);
		
		if (CurrentWeapon == 1)
		{
			GangsterAnimator.SetBool("PistolIdle", true);
		}
		
		if (CurrentWeapon == 2)
		{
			GangsterAnimator.SetBool("RifleIdle", true);
		}
		
		SetWeapon ();
		
		// Example: with a delay of 1, the new delay falls between 0.75 and 1.25 seconds.
		ShootingTimerDelay = Random.Range(ShootingTimerDelay - ShootingTimerDelay/4, ShootingTimerDelay + ShootingTimerDelay/4);
	}
	
	private void SetWeapon()
	{	
		// All three weapons are hidden before one is shown, and MuzzleFlash is taken from the
		// chosen weapon's child named MuzzleFlash, so each weapon needs such a child.
		Pistol.SetActive (false);
		Shotgun.SetActive (false);
		TommyGun.SetActive (false);
		
		if (CurrentWeapon == 1) //Colt Pistol 1911
		{
			Pistol.SetActive (true);
			MuzzleFlash = Pistol.transform.Find("MuzzleFlash").gameObject;
		}
		
		if (CurrentWeapon == 2) //Tommy Gun - M1 Grease Gun (player can switch to this)
		{
			TommyGun.SetActive (true);
			MuzzleFlash = TommyGun.transform.Find("MuzzleFlash").gameObject;
		}
		
		if (CurrentWeapon == 3) //Remington m870 Pump Shotgun
		{
			Shotgun.SetActive (true);
			MuzzleFlash = Shotgun.transform.Find("MuzzleFlash").gameObject;
		}	
	}
	
	public void Damage(int Dam)
	{
		Health -= Dam;
		
		Debug.Log ("Gangster got hit! Health: " + Health);
		
		// The Dead check means later hits only lower Health further; they do not repeat the kill
		// effects or the series count.
		if (Health <= 0 && Dead == false)
		{
			GM.SM.PlayDeath();
			
			// Kills count toward the series only while a mission series is running.
			if (GM.CurrentMissionSerie.Length > 0)
			{
				GM.TotalEnemiesKilledInSerie++;
			}
			
			Dead = true;
			
			TurnOffAllAnimations();
			Colliders.SetActive(false);
			enabled = false;
			
			GangsterAnimator.SetBool("Die", true);
		}
	}
	
	public void TurnOffAllAnimations()
	{
		GangsterAnimator.SetBool("Die", false);
		GangsterAnimator.SetBool("Idle", false);
		GangsterAnimator.SetBool("PistolIdle", false);
		GangsterAnimator.SetBool("PistolWalk", false);
		GangsterAnimator.SetBool("PistolStrafeLeft", false);
		GangsterAnimator.SetBool("PistolStrafeRight", false);
		GangsterAnimator.SetBool("RifleIdle", false);
		GangsterAnimator.SetBool("RifleWalk", false);	
		GangsterAnimator.SetBool("RifleStrafeLeft", false);
		GangsterAnimator.SetBool("RifleStrafeRight", false);
		GangsterAnimator.SetBool("EnterCar", false);
	}
	
	public void SetCorrectYPosition()
	{
		// Sets a fixed world height of -0.5 and keeps x and z.
		transform.position = new Vector3(transform.position.x, -0.5f, transform.position.z);
	}
	
	public void FireWeapon()
	{
		if (CurrentWeapon == 1)
		{
			GM.SM.PlayPistolSound();
		}
		
		if (CurrentWeapon == 2)
		{
			GM.SM.PlayTommyGunSound();
		}
		
		if (CurrentWeapon == 3)
		{
			GM.SM.PlayShotgunSound ();
		}
		
		MuzzleFlash.GetComponent<ParticleSystem>().Play();
	
		//raycast
		Vector3 Position = transform.position;
		Position.y += 1.5f;
	
		// A random point inside a circle of radius 1.5 becomes the local x and y, with z set to
		// 15. After normalizing, a shot deviates at most about 5.7 degrees from forward.
		Vector3 Spread = Random.insideUnitCircle * 1.5f;
		Spread.z = 15;
		Vector3 Direction = transform.TransformDirection(Spread.normalized);
		Ray ray = new Ray(Position, Direction);
		
		RaycastHit hit;
		
		// The ray reaches 50 units, and only hits on objects named ThirdPersonController or Wall
		// have any effect.
		if (Physics.Raycast(ray, out hit, 50))
		{
			Debug.DrawLine(Position, hit.point);
			
			if (hit.transform.name == "ThirdPersonController")
			{
				//Blood hit sound
				GM.SM.PlayBodyHit();
				
				// Integer range, so damage is 1-4.
				int Dam = Random.Range(1,5);
				
				// While armor is above 0 it absorbs the whole shot: armor 2 hit for 4 drops to 0
				// with no health loss, and only the next hit reaches health.
				if (GM.PM.BodyArmor > 0)
				{	
					GM.PM.BodyArmor -= Dam;
					
					if (GM.PM.BodyArmor < 0)
					{
						GM.PM.BodyArmor = 0;
					}
				}
				else
				{
					// In the tutorial health is not lowered, but the impact effect still spawns.
					if (GM.Tutorial == false)
					{
						GM.PM.PlayerHealth -= Dam;
					}
					
					GM.SpawnPooledImpactEffect(hit.point, Position, 4);
					
					if (GM.PM.PlayerHealth <= 0)
					{
						GM.PM.PlayerHealth = 0;
						GM.SM.PlayDeath();
						GM.POPM.NewPopMenu(2, true, 8, "Mission failed!\nYou have been hit too many times.");
					}
				}
			}
			else if (hit.transform.name == "Wall")
			{
				GM.SpawnPooledImpactEffect(hit.point, Position, 1);
			}
		}
	}
	
	void Update ()
	{
		if (GM.Paused == false)
		{
			Quaternion TempRotation = Quaternion.LookRotation(GM.PlayerCharacter.transform.position - transform.position);
			TempRotation.z = 0;
			TempRotation.x = 0;
			// Slerp by deltaTime*8 eases toward the target facing each frame instead of snapping
			// to it.
			transform.rotation = Quaternion.Slerp(transform.rotation, TempRotation, Time.deltaTime * 8);
			
			if (CanSeePlayer)
			{
				ShootingTimer += Time.deltaTime;
				
				// With a delay of 1.1, a shot fires on the first frame the timer passes 1.1; the
				// timer then restarts at 0, so any overshoot is dropped.
				if (ShootingTimer > ShootingTimerDelay)
				{
					ShootingTimer = 0;
					
					FireWeapon ();
				}
			}
			else
			{
				// Losing sight resets the timer, so the next sighting waits a full delay before
				// the first shot.
				ShootingTimer = 0;
			}
		}
	}
}
