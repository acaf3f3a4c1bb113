/*
 * Multiplies the scale once at Start by ScreenAspectRaw divided by 16/9.
 */
using UnityEngine;

public class ScaleToRatio : MonoBehaviour
{
	private void Start()
	{
		transform.localScale *= Device.ScreenAspectRaw / (16f/9f);
	}
}
