// Stand-in for Unity's audio: clips are blank placeholders with a length, and a source plays
// silently, counting its clip's time. Nothing is heard.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public class AudioSource : Behaviour
	{
		private bool playing;
		private float played;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;
		public float spatialBlend { get; set; }
		public float minDistance { get; set; } = 1f;
		public float maxDistance { get; set; } = 500f;
		public float dopplerLevel { get; set; } = 1f;
		public bool ignoreListenerPause { get; set; }
		public bool ignoreListenerVolume { get; set; }

		/// <summary>
		/// True from Play() until the clip's length has passed, unless it loops.
		/// </summary>
		public bool isPlaying { get { return playing && clip != null && (loop || played < clip.length); } }

		public void Play()
		{
			playing = true;
			played = 0f;
		}

		public void Stop() { playing = false; }

		/// <summary>
		/// Counts the frame's time unless AudioListener.pause holds this source.
		/// </summary>
		internal void Advance(float seconds)
		{
			if (playing && (ignoreListenerPause || !AudioListener.pause)) played += seconds;
		}
	}

	public static class AudioListener
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}

	public class AudioHighPassFilter : Behaviour
	{
		public float cutoffFrequency { get; set; } = 5000f;
		public float highpassResonanceQ { get; set; } = 1f;
	}
}
