using UnityEngine;

/// <summary>
/// The game's music and sounds, at the volumes of the options. An object of the first scene, kept
/// across loads.
/// </summary>
public class AudioControl : MonoBehaviour
{
	public static AudioControl instance;

	public AudioSource musicSource;
	public AudioSource soundSource;

	public AudioClip buttonClip;

	void Awake()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);

		Options.MusicVolumeChanged += MusicVolumeChanged;
		Options.SoundVolumeChanged += SoundVolumeChanged;
	}

	void OnDestroy()
	{
		Options.MusicVolumeChanged -= MusicVolumeChanged;
		Options.SoundVolumeChanged -= SoundVolumeChanged;
	}

	private void MusicVolumeChanged()
	{
		musicSource.volume = Options.MusicVolume;
	}

	private void SoundVolumeChanged()
	{
		soundSource.volume = Options.SoundVolume;
	}

	public void StartMusic()
	{
		musicSource.volume = Options.MusicVolume;
		if (!musicSource.isPlaying)
		{
			musicSource.Play();
		}
	}

	public void StopMusic()
	{
		musicSource.Stop();
	}

	public void Play(SoundType sound)
	{
		soundSource.volume = Options.SoundVolume;
		switch (sound)
		{
			case SoundType.Button:
				soundSource.PlayOneShot(buttonClip);
				break;
		}
	}

	// Silences everything while an ad shows.
	public void Mute()
	{
		musicSource.mute = true;
		soundSource.mute = true;
	}

	public void Unmute()
	{
		musicSource.mute = false;
		soundSource.mute = false;
	}
}
