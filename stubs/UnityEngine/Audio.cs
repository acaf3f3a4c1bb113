// Stand-in for Unity's audio, which plays nothing: sources keep their settings and playing state.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		bool playing;
		float startedAt;

		public AudioClip clip { get; set; }

		public float volume { get; set; } = 1f;

		public float pitch { get; set; } = 1f;

		public bool loop { get; set; }

		public bool mute { get; set; }

		public bool playOnAwake { get; set; } = true;

		/// <summary>From Play until Stop, or until the clip's length (real time) has passed when not looping.</summary>
		public bool isPlaying
		{
			get { return playing && (loop || (object)clip == null || Time.realtimeSinceStartup - startedAt <= clip.length); }
		}

		public void Play()
		{
			playing = true;
			startedAt = Time.realtimeSinceStartup;
		}

		public void Stop() { playing = false; }

		public void Pause() { playing = false; }

		public void PlayOneShot(AudioClip clip) { }

		public void PlayOneShot(AudioClip clip, float volumeScale) { }

		internal override void Cloned() { playing = false; }
	}

	public sealed class AudioClip : Object
	{
		/// <summary>Not Unity API: for the host, a clip with no sound.</summary>
		public AudioClip() { }

		/// <summary>Not Unity API: for the host, a named clip of that length in seconds.</summary>
		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}

		public float length { get; private set; }
	}

	public sealed class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;

		public static bool pause { get; set; }
	}
}
