using UnityEngine;

/// <summary>
/// OptionsControlsSwitcher.cs
/// Switches the materials for the options for switching controls between tilt and swipe.
/// </summary>
public class OptionsControlsSwitcher : MonoBehaviour
{
	public Material activeTilt, inactiveTilt;			// The materials to show for tilt
	public Material activeSwipe, inactiveSwipe;			// The materials to show for swipe
	
	public Renderer tiltRenderer, swipeRenderer;		// The objects to swap the materials on
	
	/*******************************************
 	* FUNCTIONS - Control                      *
 	*******************************************/
	private void OnEnable()
	{
		Refresh();
	}

	// Swap the proper materials on their renderers
	private void Refresh()
	{
		if (!Options.SteeringWithGyro)
		{
			tiltRenderer.material = inactiveTilt;
			swipeRenderer.material = activeSwipe;
		}
		else
		{
			tiltRenderer.material = activeTilt;
			swipeRenderer.material = inactiveSwipe;
		}
	}
	
	// User wants to use swipe
	private void SwipeChosenAction()
	{
		Options.SteeringWithGyro = false;
		Refresh();
	}
	
	// User wants to use tilt
	private void TiltChosenAction()
	{
		Options.SteeringWithGyro = true;
		Refresh();
	}

}
