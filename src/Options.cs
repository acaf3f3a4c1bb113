/*
 * Static game settings for music volume, sound volume and gyro steering, stored in PlayerPrefs.
 * Each setter fires its change event only when the value actually differs. Only the steering
 * setter also saves at once; volume changes persist only when `Save` is called. `Load` clamps both
 * volumes to 0 to 1, defaulting them to 0.75. It turns gyro steering on when nothing is stored,
 * but only if the device reports a gyroscope or an accelerometer.
 */
using EventExtensions;
using UnityEngine;

public static class Options
{
    public static event EventDelegate SteeringMethodChangedEvent;
    public static event EventDelegate MusicVolumeChanged;
    public static event EventDelegate SoundVolumeChanged;

    public static float MusicVolume
    {
        get { return musicVolume; }
        set 
        { 
            // Exact float comparison: assigning the current value fires no event.
            if (musicVolume != value)
            {
                musicVolume = value;
                MusicVolumeChanged.Fire(); 
            }
        }
    }

    public static float SoundVolume
    {
        get { return soundVolume; }
        set 
        { 
            if (soundVolume != value)
            {
                soundVolume = value;
                SoundVolumeChanged.Fire(); 
            }
        }
    }
    
    public static bool SteeringWithGyro
    {
        get { return steeringWithGyro; }
        set 
        { 
            if (steeringWithGyro != value)
            {
                steeringWithGyro = value;
                SteeringMethodChangedEvent.Fire(); 
                // Steering is saved immediately, and this writes all three settings.
                Save();
            }
        }
    }

    private const string musicVolumePrefsKey = "OptionsMusicVol";
    private const string soundVolumePrefsKey = "OptionsSoundVol";
    private const string steeringMethodPrefsKey = "SteeringMethod";
    
    private static bool steeringWithGyro = false;
	private static float musicVolume = 0.75f;
	private static float soundVolume = 0.75f;

    public static void Save()
    {
        PlayerPrefs.SetFloat(musicVolumePrefsKey, musicVolume);
        PlayerPrefs.SetFloat(soundVolumePrefsKey, soundVolume);
        // The bool is stored as an int flag, which `Load` compares against 1.
        PlayerPrefs.SetInt(steeringMethodPrefsKey, steeringWithGyro.ToBit());
        
        PlayerPrefs.Save();
    }

    public static void Load()
    {
        try
        {
            // A stored 1.5 is read back as 1.
            musicVolume = Mathf.Clamp01(PlayerPrefs.GetFloat(musicVolumePrefsKey, 0.75f));
            soundVolume = Mathf.Clamp01(PlayerPrefs.GetFloat(soundVolumePrefsKey, 0.75f));
            // A missing key reads as 1, so steering defaults to on for devices with a sensor,
            // unlike the `false` field initializer.
            steeringWithGyro = (PlayerPrefs.GetInt(steeringMethodPrefsKey, 1) == 1) && 
                (SystemInfo.supportsGyroscope || SystemInfo.supportsAccelerometer);
        }
        catch (System.Exception)
        {
            // Any read failure falls back to the defaults, with steering off.
            musicVolume = 0.75f;
            soundVolume = 0.75f;
            steeringWithGyro = false;
        }
    }
}
