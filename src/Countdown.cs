/*
 * Runs the race-start countdown: Init caches components, and Play activates the object so OnEnable
 * starts PlayRoutine. The routine waits one second, then shows 3, 2, 1 and "GO!" one second apart,
 * each with a fade-in, a grow from half size, a fade-out and a sound. It then deactivates the
 * object. Reset hides the object and stops its tweens.
 */
using UnityEngine;
using System.Collections;

public class Countdown : MonoBehaviour
{
	private Transform tf;
	private GameObject go;
	
	private Vector3 initialScale;
	/// <summary>
	/// Shared by all four steps. Each step resets alpha to 1 first, so FadeFrom tweens from 0 up to
	/// 1 over 0.15s.
	/// </summary>
	private Hashtable fadeFromParams = iTween.Hash(
		"amount", 0.0f,
		"time", 0.15f
	);
	private Hashtable scaleParams = iTween.Hash(
		"scale", new Vector3( 0.5f, 0.5f, 0.5f ),
		"time", 0.3f,
		"islocal", true
	);
	/// <summary>
	/// Starts after a 0.2s delay, so each digit is fully visible for about 0.05s before fading out
	/// within its one-second slot.
	/// </summary>
	private Hashtable fadeToParams = iTween.Hash(
		"amount", 0.0f,
		"time", 0.15f,
		"delay", 0.2f
	);
	
	private Material mat;
	private TextMesh display;
	
	public AudioClip[] soundClips;
	private AudioSource audioSource;

	/// <summary>
	/// Must run before Play, because every other method uses the cached transform, object, material
	/// and audio source.
	/// </summary>
	public void Init()
	{
		tf = transform;
		go = gameObject;
		display = GetComponent<TextMesh>();
		mat = renderer.material;
		
		initialScale = tf.localScale;
		
		audioSource = audio;
	}
	
	public void Play()
	{
		go.SetActive( true );
		// The volume is read again on every Play, so option changes made between races apply.
		audioSource.volume = Options.SoundVolume;
	}
	
	void OnEnable()
	{ this.RestartCoroutine( PlayRoutine ); }
	
	/// <summary>
	/// Deactivating the object stops this coroutine in Unity, which is how Reset cuts a running
	/// countdown short.
	/// </summary>
	private IEnumerator PlayRoutine()
	{
		mat.SetAlpha( 0.0f );
		
		yield return new WaitForSeconds( 1 );
		
		for( int ii = 3; ii >= 0; ii-- )
		{
			// Restored each step so the ScaleFrom tween for each digit ends at the original size.
			tf.localScale = initialScale;

			if( ii != 0 ) display.text = ii.ToString();
			else display.text = "GO!";
			mat.SetAlpha( 1.0f );
			
			iTween.FadeFrom( go, fadeFromParams );
			iTween.ScaleFrom( go, scaleParams );
			iTween.FadeTo( go, fadeToParams );
			
			// soundClips needs at least two entries: index 0 plays for the digits and index 1 for
			// "GO!".
			audioSource.clip = soundClips[ ( ii == 0 )? 1 : 0 ];
			audioSource.Play();
			
			yield return new WaitForSeconds( 1 );
		}
		
		go.SetActive( false );
	}
	
	public void Reset()
	{
		go.SetActive( false );
		iTween.Stop( go );
	}
}
