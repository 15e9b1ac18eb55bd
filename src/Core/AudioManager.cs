/*
 * Plays a randomly chosen playlist of music clips and named UI sound effects, with volume settings
 * held in a ConfigData object found in the scene. Start finds ConfigData, adds one music
 * AudioSource, makes a two-slot array for sound-effect sources and arms playback when the playlist
 * has entries. Update then calls PlayPlaylist every frame; it only acts once the current clip has
 * finished. Music volume is set on its own source, while sound-effect volume goes through the
 * global AudioListener.volume. The volume properties read and write ConfigData, so Start must run
 * before they are used.
 */
using System;
using System.Linq;
using UnityEngine;

namespace Core
{
	public class AudioManager : MonoBehaviour
	{
		[SerializeField]
		private MusicClip[] playlist;

		[SerializeField]
		private SFXClip[] sfxList;

		/// <summary>
		/// Two slots, each filled lazily by the first PlayUISFX call for that index, so any index
		/// other than 0 or 1 throws.
		/// </summary>
		private AudioSource[] audioSourceSFX;
		private AudioSource audioSourceMusic;

		private ConfigData configData;

		public float MainVolume
		{
			get { return this.configData.MainVolume; }
			set
			{
				this.configData.MainVolume = value;

				// Both channels are clamped by the main volume, so changing it must refresh both.
				this.RefreshMusicVolume();
				this.RefreshSFXVolume();
			}
		}

		private void Start()
		{
			try
			{
				this.configData = FindObjectOfType<ConfigData>();
 
				this.audioSourceSFX = new AudioSource[2];
				this.SetAudioSourceMusic();

				if (this.playlist.Length > 0)
				{
					// An empty clip with Repeat 0 makes the first PlayPlaylist call decrement to
					// -1 and pick a random track at once.
					this.music = new MusicClip();
					this.music.Repeat = 0;
					this.playing = true;
				}
				else
				{
					this.playing = false;
				}

				// Resets any pause left on the global listener, for example by a previous
				// Mute(true).
				AudioListener.pause = false;
			}
			catch (System.Exception ex)
			{
				LogManager.AddError(ex);
			}
		}

		private void Update()
		{
			try
			{
				if (this.playing)
				{
					this.PlayPlaylist();
				}
			}
			catch (System.Exception ex)
			{
				LogManager.AddError(ex);
			}
		}

		#region Volume

		/// <summary>
		/// Enables/disables the audio
		/// </summary>
		/// <param name="mute">True to mute, false to unmute</param>
		public void Mute(bool mute)
		{
			// Muting makes the music source obey the listener's pause and volume so the global
			// pause silences it as well; unmuting makes it independent of the listener again.
			this.audioSourceMusic.ignoreListenerPause = !mute;
			this.audioSourceMusic.ignoreListenerVolume = !mute;

			AudioListener.pause = mute;
		}

		#endregion

		#region Music Volume

		public float MusicVolume
		{
			get { return this.configData.MusicVolume; }
			set
			{
				this.configData.MusicVolume = value;

				this.RefreshMusicVolume();
			}
		}

		#endregion

		#region Music

		private bool playing;
		private MusicClip music;

		public void StartPlaylist()
		{
			if (!this.playing && this.playlist.Length > 0)
			{
				// Stopping the source makes the next PlayPlaylist call see nothing playing and
				// start a track.
				this.audioSourceMusic.Stop();
				this.playing = true;
			}
		}

		private void PlayPlaylist()
		{
			if (!this.audioSourceMusic.isPlaying)
			{
				// A track picked with Repeat 3 plays, then replays at 2 and 1, and a new track is
				// picked when the count reaches 0, for three plays in total.
				this.music.Repeat--;

				if (this.music.Repeat <= 0)
				{
					// The int overload of Random.Range excludes the upper bound, giving indexes 0
					// to Length-1. The same track can be picked twice in a row.
					int track = UnityEngine.Random.Range(0, this.playlist.Length);
					this.music.AudioClip = this.playlist[track].AudioClip;
					this.music.Repeat = this.playlist[track].Repeat;
				}

				this.audioSourceMusic.clip = this.music.AudioClip;
				this.audioSourceMusic.loop = false;

				this.RefreshMusicVolume();
				this.audioSourceMusic.Play();
			}
		}

		private void SetAudioSourceMusic()
		{
			this.audioSourceMusic = this.gameObject.AddComponent<AudioSource>();
			this.audioSourceMusic.ignoreListenerPause = true;
			// The music source ignores listener volume because AudioListener.volume carries the
			// SFX setting.
			this.audioSourceMusic.ignoreListenerVolume = true;
			this.audioSourceMusic.loop = false;
		}

		private void RefreshMusicVolume()
		{
			// Takes the lower value, not the product: music 0.8 with main 0.5 gives 0.5.
			this.audioSourceMusic.volume = System.Math.Min(this.MusicVolume, this.MainVolume);
		}

		#endregion

		#region SFX Volume

		public float SFXVolume
		{
			get { return this.configData.SFXVolume; }
			set
			{
				this.configData.SFXVolume = value;

				this.RefreshSFXVolume();
			}
		}

		#endregion

		#region SFX

		private void InitAudioSourceSFX(int index)
		{
			this.audioSourceSFX[index] = this.gameObject.AddComponent<AudioSource>();
			this.audioSourceSFX[index].spatialBlend = 0;
			this.audioSourceSFX[index].playOnAwake = false;
			this.audioSourceSFX[index].loop = false;
		}

		public void PlayUISFX(string id, int index = 0)
		{
			if (this.audioSourceSFX[index] == null)
				InitAudioSourceSFX(index);

			// This sets the global listener volume, which also scales every other source that does
			// not ignore it.
			this.RefreshSFXVolume();

			// First throws if no entry has a matching ID, and the comparison is case-sensitive.
			this.audioSourceSFX[index].clip = this.sfxList.First((i) => i.ID.Equals(id)).AudioClip;
			this.audioSourceSFX[index].ignoreListenerVolume = false;
			// Full volume, so only the listener volume counts, whatever the slot last played at.
			this.audioSourceSFX[index].volume = 1;
			this.audioSourceSFX[index].Play();
		}

		public void PlayUISFX(string id, float volume, int index)
		{
			if (this.audioSourceSFX[index] == null)
				InitAudioSourceSFX(index);

			this.RefreshSFXVolume();
	
			this.audioSourceSFX[index].clip = this.sfxList.First((i) => i.ID.Equals(id)).AudioClip;
			// Ignoring the listener makes the given volume absolute, regardless of the SFX and
			// main settings.
			this.audioSourceSFX[index].ignoreListenerVolume = true;
			this.audioSourceSFX[index].volume = volume;
			this.audioSourceSFX[index].Play();
		}

		private void RefreshSFXVolume()
		{
			AudioListener.volume = System.Math.Min(this.SFXVolume, this.MainVolume);
		}

		#endregion
	}

	[System.Serializable]
	public class SFXClip
	{
		[SerializeField]
		private AudioClip audioClip;

		[SerializeField]
		private string id;

		public AudioClip AudioClip { get { return this.audioClip; } }
		public string ID { get { return this.id; } }
	}

	[System.Serializable]
	public class MusicClip
	{
		[SerializeField]
		private AudioClip audioClip;

		[SerializeField]
		private int repeat = 1;

		public AudioClip AudioClip
		{
			get { return this.audioClip; }
			set { this.audioClip = value; }
		}

		public int Repeat
		{
			get { return this.repeat; }
			set { this.repeat = value; }
		}
	}
}
