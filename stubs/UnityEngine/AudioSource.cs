// Stand-in for UnityEngine.AudioSource, AudioClip (Unity engine): inert, nothing is heard; a source reports playing from Play until its clip's length has passed (real time) or Stop.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		// Length in seconds.
		public float length { get; set; }
		public int samples { get; private set; }
		public int channels { get; private set; } = 1;
		public int frequency { get; private set; } = 44100;

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			AudioClip clip = new AudioClip();
			clip.name = name;
			clip.samples = lengthSamples;
			clip.channels = channels;
			clip.frequency = frequency;
			clip.length = frequency > 0 ? (float)lengthSamples / frequency : 0f;
			return clip;
		}
	}

	public class AudioSource : Behaviour
	{
		bool m_Playing;
		float m_StartedAt;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool playOnAwake { get; set; } = true;
		public bool ignoreListenerPause { get; set; }
		public bool ignoreListenerVolume { get; set; }
		public int priority { get; set; } = 128;
		public float spatialBlend { get; set; }

		public float time { get { return isPlaying ? (Time.realtimeSinceStartup - m_StartedAt) * System.Math.Abs(pitch) : 0f; } set { m_StartedAt = Time.realtimeSinceStartup - value; } }

		public bool isPlaying
		{
			get
			{
				if (!m_Playing || clip == null) return false;
				if (loop) return true;
				return (Time.realtimeSinceStartup - m_StartedAt) * System.Math.Abs(pitch) < clip.length;
			}
		}

		public void Play() { m_Playing = true; m_StartedAt = Time.realtimeSinceStartup; }
		public void Play(ulong delay) { Play(); }
		public void PlayDelayed(float delay) { m_Playing = true; m_StartedAt = Time.realtimeSinceStartup + delay; }
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
		public void Stop() { m_Playing = false; }
		public void Pause() { m_Playing = false; }
		public void UnPause() { m_Playing = true; }
	}
}
