using UnityEngine;

/// <summary>
/// PopupNoNet.cs
/// Controls the popup for letting the user know that they need the internet to start a game yet are trying to start one anyways.
/// </summary>
public class PopupNoNet : MonoBehaviour, IEscapeBackable
{
	/*******************************************
	* VARIABLES                                *
	*******************************************/
	public static bool hasBeenIgnored = false;
	
	/*******************************************
 	* FUNCTIONS - Button handling              *
 	*******************************************/
 	// User wants to dismiss the popup
 	private void CancelAction()
	{
		gameObject.SetActive(false);
	}

	// Assume the user lost their internet connection and try to let them continue
 	private void ContinueAction()
{
		hasBeenIgnored = true;
		gameObject.SetActive(false);
		MenuController.instance.ContinueFromTrackSelect();
	}
	
	// Register for escape button notifications when this becomes visible
	private void OnEnable()
	{
		EscapeButtonHandler.Register(this);
	}

	// Unregister for escape button notifications when this is out of sight
	private void OnDisable()
	{
		EscapeButtonHandler.Deregister(this);
	}
	
	// Called when the user hits the escape button
	public void EscapeButtonAction()
	{
		CancelAction();
	}
}
