/*
 * Checks the audio manager, the language switch and the version text in the MainMenu scene by
 * their visible effects. It looks at which music clip plays and how many repeats it has left, the
 * listener pause and volume flags around mute, which SFX slot gets which clip, and what the button
 * texts read after a language change. Private fields such as audioSourceMusic, audioSourceSFX and
 * music are read by name through Get, so renaming any of them breaks these tests.
 */
using System;
using System.Collections.Generic;
using Core;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AudioLanguageTests : GameTest
{
	/// <summary>
	/// Looks the AudioManager up on the object named Manager on every call, so each use finds
	/// whatever instance the current scene holds.
	/// </summary>
	private static AudioManager Audio() { return Find<AudioManager>("Manager"); }

	[Fact]
	public void ThePlaylistPlaysATrackItsRepeatTimesThenDrawsAnother()
	{
		// The playlist is replaced between LoadScene and the first Host.Frame, so the clips set
		// here are the ones the manager starts from.
		Host.LoadScene("MainMenu");
		// Both clips last one second: 44100 samples at 44100 Hz, one channel, not streamed.
		AudioClip a = AudioClip.Create("a", 44100, 1, 44100, false), b = AudioClip.Create("b", 44100, 1, 44100, false);
		// Clip a should play twice and clip b once before another track is drawn.
		Audio().Set("playlist", new[] { new MusicClip { AudioClip = a, Repeat = 2 }, new MusicClip { AudioClip = b, Repeat = 1 } });
		Host.Frame(FrameTime);
		AudioSource music = Get<AudioSource>(Audio(), "audioSourceMusic");

		List<string> plays = new List<string>();
		// Forty one-second steps record the clip name joined with its remaining Repeat count, for
		// example "a2" and then "a1" while clip a plays its two times.
		for (int i = 0; i < 40; i++)
		{
			// The music source must never be idle between tracks.
			Assert.True(music.isPlaying);
			plays.Add(music.clip.name + Get<MusicClip>(Audio(), "music").Repeat);
			Run(1f);
		}
		Assert.Contains("a2", plays);
		Assert.Contains("b1", plays);
		// Whenever a sample reads a2, the next one must read a1, so the count drops by one after
		// each full play instead of jumping to another track.
		for (int i = 0; i < plays.Count - 1; i++)
			Assert.True(plays[i] != "a2" || plays[i + 1] == "a1");
		// A count of 0 never shows, so a track is replaced as soon as its last repeat ends.
		Assert.DoesNotContain("b0", plays);
	}

	[Fact]
	public void MuteHoldsTheMusicWithEverythingElse()
	{
		Load("MainMenu");
		AudioSource music = Get<AudioSource>(Audio(), "audioSourceMusic");
		AudioClip clip = music.clip;
		// Mute pauses the whole listener and clears ignoreListenerPause on the music source, so
		// the music pauses with everything else. After 200 of run time the same clip is still
		// current and isPlaying stays true.
		Audio().Mute(true);
		Assert.True(AudioListener.pause);
		Assert.False(music.ignoreListenerPause);
		Run(200f);
		Assert.True(music.isPlaying);
		Assert.Same(clip, music.clip);

		// Unmuting sets the music source to ignore both listener pause and listener volume, so
		// SFXVolume, which drives the listener, does not change the music.
		Audio().Mute(false);
		Assert.False(AudioListener.pause);
		Assert.True(music.ignoreListenerPause);
		Assert.True(music.ignoreListenerVolume);
	}

	[Fact]
	public void PlayUISFXPlaysTheClipOnItsSlotAtTheListenerOrAGivenVolume()
	{
		Load("MainMenu");
		// SFXVolume is written to AudioListener.volume, so slots played without their own volume
		// follow it.
		Audio().SFXVolume = 0.7f;
		Audio().PlayUISFX("Button_Select");
		AudioSource[] slots = Get<AudioSource[]>(Audio(), "audioSourceSFX");
		Assert.Equal("Button_Select", slots[0].clip.name);
		Assert.True(slots[0].isPlaying);
		Assert.False(slots[0].ignoreListenerVolume);
		Assert.Equal(0.7f, AudioListener.volume);

		// An explicit volume of 0.4 on slot 1 sets that source's own volume and makes it ignore
		// the listener volume. The later overload with only an int picks slot 1 and returns its
		// volume to 1.
		Audio().PlayUISFX("Button_Enter", 0.4f, 1);
		Assert.Equal("Button_Enter", slots[1].clip.name);
		Assert.Equal(0.4f, slots[1].volume);
		Assert.True(slots[1].ignoreListenerVolume);
		Audio().PlayUISFX("Button_Select", 1);
		Assert.Equal(1f, slots[1].volume);

		// An unknown clip name throws InvalidOperationException, and index 2 lies past the two SFX
		// slots.
		Assert.Throws<InvalidOperationException>(() => Audio().PlayUISFX("Missing"));
		Assert.Throws<IndexOutOfRangeException>(() => Audio().PlayUISFX("Button_Enter", 2));
	}

	[Fact]
	public void ButtonsSoundOnHoverWhileInteractableAndOnSelection()
	{
		Load("MainMenu");
		// Hovering an interactable button plays Button_Enter on slot 0.
		Host.PointerEnter(GameObject.Find("buttonPlay"));
		AudioSource slot = Get<AudioSource[]>(Audio(), "audioSourceSFX")[0];
		Assert.Equal("Button_Enter", slot.clip.name);
		Assert.True(slot.isPlaying);

		// The wait lets the hover sound end first, so a false isPlaying after hovering the
		// disabled button shows that the hover made no sound.
		Run(1f);
		Find<Button>("buttonExit").interactable = false;
		Host.PointerEnter(GameObject.Find("buttonExit"));
		Assert.False(slot.isPlaying);
		// Selecting plays Button_Select even though the button is not interactable.
		Host.Select(GameObject.Find("buttonExit"));
		Assert.Equal("Button_Select", slot.clip.name);
		Assert.True(slot.isPlaying);
	}

	[Fact]
	public void TextsTurnToTheChosenLanguageAtOnce()
	{
		Load("MainMenu");
		Assert.Equal(new[] { "Play", "Options", "Exit" }, new[] { Find<Text>("buttonPlay Text").text, Find<Text>("buttonOptions Text").text, Find<Text>("buttonExit Text").text });

		// Setting ActiveLanguageIndex changes the button texts within the same call, with no frame
		// in between, and writes the index to ConfigData on the same Manager object.
		Find<I18N>("Manager").ActiveLanguageIndex = 1;
		Assert.Equal(new[] { "Jogar", "Opções", "Sair" }, new[] { Find<Text>("buttonPlay Text").text, Find<Text>("buttonOptions Text").text, Find<Text>("buttonExit Text").text });
		Assert.Equal(1, Find<ConfigData>("Manager").ActiveLanguageIndex);
		// A key with no string throws UnityException.
		Assert.Throws<UnityException>(() => Find<I18N>("Manager").GetString("missing"));
	}

	[Fact]
	public void TheVersionTextIsMarkedForSteam()
	{
		Load("MainMenu");
		Assert.Equal(VersionController.VERSION, Find<Text>("textVersion").text);
		// The text is rebuilt only when its object is enabled, so the object is disabled and
		// enabled again to pick up the [Steam] prefix.
		Find<SteamManager>("SteamManager").SteamVersion = true;
		GameObject version = GameObject.Find("textVersion");
		version.SetActive(false);
		version.SetActive(true);
		Assert.Equal("[Steam]" + VersionController.VERSION, Find<Text>("textVersion").text);
	}
}
