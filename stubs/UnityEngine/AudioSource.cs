// Stand-in for UnityEngine.AudioSource, AudioClip (Unity engine): inert, nothing is heard.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		// Length in seconds.
		public float length { get; set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			AudioClip clip = new AudioClip();
			clip.name = name;
			clip.length = frequency > 0 ? (float)lengthSamples / frequency : 0f;
			return clip;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }

		/// <summary>
		/// Play does nothing in this stub, whereas Unity plays the clip.
		/// </summary>
		public void Play() { }
	}
}
