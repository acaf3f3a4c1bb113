/*
 * Progress bar that stretches a transform along X and crops its texture to match. `Init` must run
 * before `SetProgress` because it caches the material and the full-width scale.
 */
using UnityEngine;

public class LoadingBar : MonoBehaviour
{
    public Transform tf;

    private Material barMaterial;

    private Vector2 currentTextureScale;

    private Vector3 initialScale;

    public void Init()
    {
        barMaterial = tf.renderer.material;
        currentTextureScale = barMaterial.mainTextureScale;
        initialScale = tf.localScale;
    }

    public void SetProgress(float progress)
    {
        // Out-of-range values are clamped, e.g. 1.3 draws a full bar and -0.2 draws none.
        progress = Mathf.Clamp01(progress);
        tf.localScale = new Vector3(initialScale.x * progress, initialScale.y, initialScale.z);
        // Setting the texture X scale equal to the width fraction shows only that part of the
        // texture, so the image is cropped rather than squashed.
        currentTextureScale.x = progress;
        barMaterial.mainTextureScale = currentTextureScale;
    }
}
