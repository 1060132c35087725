/*
 * Checks sounds through the SoundManager's audio sources, and a pooled floating label: the music
 * switch's cycle, the action music during a shootout, which colliders make the phone booth ring,
 * and the label's fade-out. Source 2 carries the music and source 0 the one-shot effects.
 */
using UnityEngine;
using Xunit;

public class SoundAndLabelTests
{
	/// <summary>
	/// Indexes the SoundManager's AudioSource components in the order they have on the object.
	/// </summary>
	static AudioSource Source(int i) { return Program.Find("SoundManager").GetComponents<AudioSource>()[i]; }

	[Fact]
	public void MusicSwitchGoesFromTrackOneToTwoToSilenceAndBack()
	{
		Game.New();
		Assert.Equal("MusicSound", Source(2).clip.name);
		Game.Do("click SoundManager MusicSwitch");
		Assert.Equal("Music2Sound", Source(2).clip.name);
		Assert.True(Source(2).isPlaying);
		Game.Do("click SoundManager MusicSwitch");
		Assert.False(Source(2).isPlaying);
		Game.Do("click SoundManager MusicSwitch");
		Assert.Equal("MusicSound", Source(2).clip.name);
		Assert.True(Source(2).isPlaying && Source(2).loop);
	}

	[Fact]
	public void AShootoutPlaysTheActionMusicUntilItIsWon()
	{
		var gm = Game.SecondStart();
		Game.Do("trigger ThirdPersonController StartMission_ShootoutBar", "click PopMenu Click_Accept");
		Assert.Equal("ActionMusicSound", Source(2).clip.name);
		// Fires and waits 0.7 s at most 40 times, stopping as soon as the mission ends.
		for (int i = 0; i < 40 && gm.HasMission; i++) Game.Do("click ThirdPersonController FireWeaponButton", "wait 0.7");
		Assert.False(gm.HasMission);
		Assert.Equal("MusicSound", Source(2).clip.name);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void ThePhoneBoothRingsForThePlayerAndTheCarOnly()
	{
		Game.New();
		Game.Do("trigger ThirdPersonController PhoneBooth");
		Assert.Equal("PhoneBoothRingingSound", Source(0).lastOneShot.name);
		// Plays a click, so the last one-shot shows that the pedestrian's trigger adds no ring.
		Game.Do("click GameManager ShowMenuHolder");
		Game.Do("trigger AiPedestrian_1 PhoneBooth");
		Assert.Equal("ClickSound", Source(0).lastOneShot.name);
		Game.Do("trigger PlayerCarGO_10 PhoneBooth");
		Assert.Equal("PhoneBoothRingingSound", Source(0).lastOneShot.name);
	}

	[Fact]
	public void AFloatingLabelWithItsDollarIconFadesOutAndHides()
	{
		var gm = Game.SecondStart();
		var shown = Game.Do("trigger ThirdPersonController Suitcase", "wait 0.5", "show");
		Assert.Contains("PooledLabel_1: $25", shown);
		var label = Game.Get<UILabel>("PooledLabel_1");
		// Half a second in, the alpha lies strictly between fully hidden and fully shown.
		Assert.InRange(label.alpha, 0.01f, 0.99f);
		Assert.True(Program.Find("PooledLabel_1/DollarsIcon").activeSelf);

		Game.Do("wait 1");
		Assert.False(label.gameObject.activeSelf);
		Assert.False(Program.Find("PooledLabel_1/DollarsIcon").activeSelf);
		// Once the label is hidden, its alpha is back at 1 and its script is disabled.
		Assert.Equal(1f, label.alpha);
		Assert.False(label.GetComponent<PooledLabelScript>().enabled);
		Assert.Empty(Engine.errors);
	}
}
