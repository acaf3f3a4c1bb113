// Stand-in for Unity's audio, which plays nothing: sources keep their settings and playing state.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		bool playing;
		float startedAt;

		public AudioClip clip { get; set; }

		public float volume { get; set; } = 1f;

		public bool mute { get; set; }

		/// <summary>From Play until Stop, or until the clip's length (real time) has passed.</summary>
		public bool isPlaying
		{
			get { return playing && ((object)clip == null || Time.realtimeSinceStartup - startedAt <= clip.length); }
		}

		public void Play()
		{
			playing = true;
			startedAt = Time.realtimeSinceStartup;
		}

		public void Stop() { playing = false; }

		public void PlayOneShot(AudioClip clip) { }

		internal override void Cloned() { playing = false; }
	}

	public sealed class AudioClip : Object
	{
		/// <summary>Not Unity API: for the host, a clip with no sound.</summary>
		public AudioClip() { }

		public float length { get; private set; }
	}
}
