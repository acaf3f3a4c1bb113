/*
 * Full-screen loading overlay driven through static calls on the instance set in `Awake`. `FadeIn`
 * shows the overlay and its collider, fades it from clear to opaque black and then from black to
 * white, starts the dot animation and hint, and finally runs the stored callback. `FadeOut` fades
 * from white to transparent, then hides the overlay and collider and stops the dots. Each phase
 * lasts 0.3 seconds.
 */
#pragma warning disable 0168

using UnityEngine;
using System.Collections;
using MonoBehExtensions;
using System;
using System.Linq.Expressions;

public class LoadingOverlay : MonoBehaviour 
{
    public static LoadingOverlay instance;

	private Material mat;

    public bool enabledAtStart;

    public GameObject hint;

    public GameObject[] dots;

    public Renderer loadingRenderer;

    public Collider loadingCollider;

    private int visibleDotCount;

    private static Action actionAfterFade;

	void Awake()
	{
        instance = this;
		mat = loadingRenderer.material;
		// Renderer and collider start visible or hidden together, according to `enabledAtStart`.
		loadingCollider.enabled = loadingRenderer.enabled = enabledAtStart;
    }
	
	#region API

	public static void FadeIn (Action actionAfter)
	{
        // Only one pending callback is kept; a later `FadeIn` replaces it before the earlier fade
        // calls it.
        actionAfterFade = actionAfter;
		instance.FadeInInstance();
    }

    public void FadeInInstance()
    {
        loadingRenderer.enabled = true;
        loadingCollider.enabled = true;
		this.StartCoroutine(FadeInBlack);
	}

    public static void FadeOut()
    {
		instance.FadeOutInstance ();
    }

	public void FadeOutInstance()
	{
		this.StartCoroutine (FadeOutColor);
	}

	#endregion


	#region FadeInBlack

	const float fadeInBlackTime = 0.3f;

	private IEnumerator FadeInBlack()
	{
		// 1 frame for aplying properties
		float time = fadeInBlackTime;
        mat.color = new Color(0, 0, 0, 0);
        yield return null;

		// `time` is lowered before the check, so alpha rises as `1 - time / 0.3`, e.g. 0.5 when
		// 0.15 seconds remain.
		while ((time -= Time.deltaTime) >= 0)
		{
			mat.SetAlpha(1 - time / fadeInBlackTime);
            yield return null;
		}

        // The last frame can stop short of 1, so alpha is set to fully opaque explicitly.
        mat.SetAlpha(1);
		yield return this.StartCoroutine(FadeInColor);
        // The callback runs only after the black-to-white phase has finished.
        actionAfterFade();
	}

	#endregion



	#region FadeInColor

	const float fadeInColorTime = 0.3f;

	private IEnumerator FadeInColor()
	{
		float time = fadeInColorTime;
		while ((time -= Time.deltaTime) >= 0)
		{
			// `time / fadeInColorTime` falls from about 1 to 0, so the colour moves from black to
			// white.
			mat.color = Color.Lerp(Color.white, Color.black, time / fadeInColorTime);
            yield return null;
		}

        mat.color = Color.white;

        if (dots != null && dots.Length > 0)
        {
            // Dots animate only once the overlay is fully white and dots are assigned;
            // `FadeOutColor` cancels them.
            this.ReinvokeRepeating(AnimDots, 0.1f, 0.5f);
        }
        if (hint != null)
        {
            hint.SetActive(true);
        }

        yield return null;
    }

	#endregion



	#region FadeOutColor

	const float fadeOutTime = 0.3f;

    private IEnumerator FadeOutColor()
	{
		float time = fadeOutTime;
        mat.color = Color.white;

        Color whiteAlpha = new Color(1,1,1,0f);
		while ((time -= Time.deltaTime) >= 0)
		{
			// The blend factor rises from about 0 to 1, taking white to fully transparent white.
			mat.color = Color.Lerp(Color.white, whiteAlpha, 1 - time / fadeOutTime);
            yield return null;
		}

        // Renderer and collider are turned off only once the overlay is fully faded.
        loadingRenderer.enabled = false;
        loadingCollider.enabled = false;
        this.CancelInvoke(AnimDots);
	}

	#endregion


	private void AnimDots()
	{
		// The count cycles from 0 to `dots.Length` and back, e.g. with three dots 1, 2, 3, 0, 1.
		// The first that many dots are shown and the rest hidden.
		visibleDotCount++;
		if (visibleDotCount > dots.Length)
		{
			visibleDotCount = 0;
		}
		
		for (int i = 0; i < visibleDotCount; i++)
		{
			dots[i].SetActive(true);
		}
		
		for (int i = visibleDotCount; i < dots.Length; i++)
		{
			dots[i].SetActive(false);
		}
	}
}
