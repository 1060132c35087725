/*
 * Plays the game's sounds through three AudioSources on one object: one for effects, one for
 * footsteps and one for looping music. Start takes them by index from GetComponents, so the object
 * needs at least three AudioSource components in that order; RequireComponent only guarantees one.
 * Each Play method fires its clip as a one-shot and then sets the effects source's volume.
 * PlayMusic picks the music track, and MusicSwitch cycles through the music states.
 */
using UnityEngine;

[RequireComponent(typeof (AudioSource))]

public class SoundManager : MonoBehaviour {
public AudioClip ClickSound;
public AudioClip MusicSound;
public AudioClip Music2Sound;
public AudioClip ActionMusicSound;
public AudioClip DeathSound;
public AudioClip ReloadingSound;
public AudioClip MagnumPistolSound;
public AudioClip M1CarbineSound;
public AudioClip PistolSound;
public AudioClip ShotgunSound;
public AudioClip TommyGunSound;
public AudioClip BodyHitSound;
public AudioClip CarHonkSound;
public AudioClip BulletImpact_ConcreteSound;
public AudioClip BulletImpact_GlassSound;
public AudioClip BulletImpact_MetalSound;
public AudioClip MissionFinishSound;
public AudioClip EarnedMoneySound;
public AudioClip EnterCarSound;
public AudioClip FootStepsSound;
public AudioClip LowEnergySound;
public AudioClip LevelUpSound;
public AudioClip BuyItemSound;
public AudioClip EquipWeaponSound;
public AudioClip PhoneBoothRingingSound;

private AudioSource AS;
private AudioSource ASfootsteps;
private AudioSource ASmusic;
private bool MusicPlaying = true;
private int MusicSwitchINT = 1;

// Use this for initialization
void Start () {

		// Indices 0, 1 and 2 follow the component order on the object. With fewer than three
		// sources this throws IndexOutOfRangeException.
		AudioSource[] aSources = this.GetComponents<AudioSource>();
		this.AS = aSources[0];
		this.ASfootsteps = aSources[1];
		this.ASmusic = aSources[2];
		// Music starts with song 1, which matches MusicSwitchINT's starting value of 1.
		PlayMusic(1);
	}

//### Pub

	public void PlayClick()
	{
		AS.PlayOneShot(ClickSound);
		AS.volume=1;
	}
	public void PlayMagnumPistol()
	{
		AS.PlayOneShot(MagnumPistolSound);
		AS.volume=1;
	}
	public void PlayPistolSound()
	{
		AS.PlayOneShot(PistolSound);
		AS.volume=1;
	}
	public void PlayTommyGunSound()
	{
		AS.PlayOneShot(TommyGunSound);
		AS.volume=1;
	}
	public void PlayShotgunSound()
	{
		AS.PlayOneShot(ShotgunSound);
		AS.volume=1;
	}
	public void PlayM1Carbine()
	{
		AS.PlayOneShot(M1CarbineSound);
		AS.volume=1;
	}
	public void PlayBodyHit()
	{
		AS.PlayOneShot(BodyHitSound);
		AS.volume=1;
	}
	public void PlayCarHonk()
	{
		AS.PlayOneShot(CarHonkSound);
		// The volume is set after the one-shot starts. It stays at 0.2 on AS until another Play
		// method sets it back to 1.
		AS.volume=0.2f;
	}
	public void PlayBulletImpactConcrete()
	{
		AS.PlayOneShot(BulletImpact_ConcreteSound);
		AS.volume=1;
	}
	public void PlayBulletImpactGlass()
	{
		AS.PlayOneShot(BulletImpact_GlassSound);
		AS.volume=1;
	}
	public void PlayBulletImpactMetal()
	{
		AS.PlayOneShot(BulletImpact_MetalSound);
		AS.volume=1;
	}
	public void PlayMissionFinish()
	{
		AS.PlayOneShot(MissionFinishSound);
		AS.volume=1;
	}
	public void PlayEarnedMoney()
	{
		AS.PlayOneShot(EarnedMoneySound);
		AS.volume=1;
	}
	public void PlayEnterCar()
	{
		AS.PlayOneShot(EnterCarSound);
		AS.volume=1;
	}
	public void PlayFootSteps()
	{
		ASfootsteps.PlayOneShot(FootStepsSound);
		AS.volume=1;
	}
	public void	PlayLowEnergy()
	{
		AS.PlayOneShot(LowEnergySound);
		AS.volume=1;
	}
	public void	PlayLevelUp()
	{
		AS.PlayOneShot(LevelUpSound);
		AS.volume=1;
	}
	public void	PlayBuyItem()
	{
		AS.PlayOneShot(BuyItemSound);
		AS.volume=1;
	}
	public void	PlayEquipWeapon()
	{
		AS.PlayOneShot(EquipWeaponSound);
		AS.volume=1;
	}
	public void PlayReloading()
	{
		AS.PlayOneShot(ReloadingSound);
		AS.volume=1;
	}
	public void PlayDeath()
	{
		AS.PlayOneShot(DeathSound);
		AS.volume=1;
	}

	public void PlayPhoneBoothRinging()
	{
		AS.PlayOneShot(PhoneBoothRingingSound);
		AS.volume=1;
	}

	public void PlayMusic(int Song)
	{
		// Any value other than 1 or 2 selects the action music; every choice loops until stopped
		// or replaced.
		if(Song == 1)
		{
		Debug.Log("Starting Game music 1.");
		ASmusic.clip = MusicSound;
		ASmusic.loop = true;
		ASmusic.Play();
		}else if(Song == 2)
		{
		Debug.Log("Starting Game music 2.");
		ASmusic.clip = Music2Sound;
		ASmusic.loop = true;
		ASmusic.Play();
		}else{
		Debug.Log("Starting Action music.");
		ASmusic.clip = ActionMusicSound;
		ASmusic.loop = true;
		ASmusic.Play();
		}
	}

	public void StopMusic()
	{
		ASmusic.Stop();
	}

	/// <summary>
	/// Each call moves to the next of three states. Starting from 1, successive calls give song 2,
	/// silence, song 1, song 2 and so on.
	/// </summary>
	public void MusicSwitch()
	{
			if(MusicSwitchINT == 0)
			{
				MusicSwitchINT ++;
				MusicPlaying = true;
				PlayMusic(1);
			}else if(MusicSwitchINT == 1)
			{
				MusicSwitchINT ++;
				MusicPlaying = true;
				PlayMusic(2);
			}else if(MusicSwitchINT == 2)
			{
				MusicSwitchINT = 0;
				MusicPlaying = false;
				StopMusic();
			}
	}
}
