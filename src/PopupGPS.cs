using UnityEngine;

/// <summary>
/// PopupGPS.cs
/// Controls the popup for informing the user of the privacy policy for GPS
/// </summary>
public class PopupGPS : MonoBehaviour, IEscapeBackable
{
	/*******************************************
	* VARIABLES                                *
	*******************************************/
	private static PopupGPS instance;
	
	/*******************************************
	* FUNCTIONS - Control                      *
	*******************************************/
	public void Init()
	{
		instance = this;
	}
	
	// Show the popup
	public static void Show()
	{
		if (instance)
		{
			instance.gameObject.SetActive(true);
		}
	}
	
	public static void Hide()
	{
		if (instance)
		{
			instance.gameObject.SetActive(false);
		}
	}
	
	/*******************************************
 	* FUNCTIONS - Button handling              *
 	*******************************************/
 	private void CancelAction()
	{
		gameObject.SetActive(false);
	}

	private void ContinueAction()
	{
		GameServices.AuthenticatePlayer();
	}
	
	// Register for escape button notifications when this becomes visible
	private void OnEnable()
	{
		EscapeButtonHandler.Register(this);
		AdManager.EnteredShop();
	}

	// Unregister for escape button notifications when this is out of sight
	private void OnDisable()
	{
		EscapeButtonHandler.Deregister(this);
		AdManager.LeftShop();
	}
	
	// Called when the user hits the escape button
	public void EscapeButtonAction()
	{
		CancelAction();
	}
}
