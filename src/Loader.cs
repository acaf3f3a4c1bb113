/*
 * Startup scene object that drives the loading bar. `Awake` runs global init, warms shaders and
 * keeps this object alive across scene loads. `Start` then loads the "Main" scene asynchronously
 * at low background priority, mapping its progress onto 20% to 80% of the bar. Afterwards, if the
 * device is connected and premium is off, it waits up to three seconds for the menu interstitial
 * to be cached while filling the last 20%, then destroys itself and shows the plus-one prompt.
 */
using UnityEngine;
using MonoBehExtensions;
using System.Collections;

public class Loader : MonoBehaviour
{
	public static Loader instance;

    public LoadingBar bar;

    private float angle = 0;

    private float adLoadTimeout = 3;
	
	void Awake()
	{
        bar.Init();
        bar.SetProgress(0.1f);
		Global.Init();
        
		AdManager.EnteredLoader(gameObject);
		
        Shader.WarmupAllShaders();
        
        bar.SetProgress(0.2f);

		// Keeps the loader and its bar running after "Main" replaces the current scene, so the
		// interstitial wait can finish.
		DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        Application.backgroundLoadingPriority = ThreadPriority.Low;
        this.StartCoroutine(Load);
    }

    private IEnumerator Load()
    {
        var asyncOp = Application.LoadLevelAsync("Main");
        while (!asyncOp.isDone)
        {
            // Scales load progress into 0.2 to 0.8, e.g. an operation progress of 0.5 sets the bar
            // to 0.5.
            bar.SetProgress(asyncOp.progress * 0.6f + 0.2f);
            yield return null;
        }

        // Wait at least for cached menu interstitial
        yield return this.StartCoroutine(WaitForInterstitialCache);
    }

    private IEnumerator WaitForInterstitialCache()
    {
        var timeout = adLoadTimeout;
        if (Device.IsConnected() && !PlayerData.premiumVersion)
        {
            while (!AdManager.IsMenuInterstitialCached() && timeout > 0)
            {
                timeout -= Time.deltaTime;
                // `timeout / adLoadTimeout * 0.2` runs left to right. With 3 seconds left the bar
                // is at 0.8, with 1.5 left it is at 0.9, and it reaches 1 as the timeout runs out.
                bar.SetProgress(1 - timeout / adLoadTimeout * 0.2f);

                yield return null;
            }
        }

        Destroy(gameObject);
        GPSAndroid.ShowPlusOne();
    }
}
