using UnityEngine;

public class StorePage : MonoBehaviour, IEscapeBackable
{
	/*******************************************
	* FUNCTIONS - Control                      *
	*******************************************/
	// Register for purchase event notifications
	private void Start()
	{
		StoreManager.InitIAP();
		PlayerData.PremiumUnlockedEvent += UnlockPurchased;
	}
	
	// Unregister for purchase event notifications
	private void OnDestroy()
	{
		PlayerData.PremiumUnlockedEvent -= UnlockPurchased;
	}
	
	// Register for escape button notifications when this becomes visible
	private void OnEnable()
	{
		AdManager.EnteredShop();
		GPSAndroid.HidePlusOne();
		EscapeButtonHandler.Register(this);
	}

	// Unregister for escape button notifications when this is out of sight
	private void OnDisable()
	{
		AdManager.LeftShop();
		GPSAndroid.ShowPlusOne();
		EscapeButtonHandler.Deregister(this);
	}
	
	// The unlock IAP was purchased, the store went away, do what's necessary
	private void UnlockPurchased()
	{
		gameObject.SetActive(false);
	}
	
	/*******************************************
 	* FUNCTIONS - Button handling              *
 	*******************************************/
	// User wants to exit the store
	private void BackAction()
	{
		gameObject.SetActive(false);
		MenuController.instance.StoreHidden();
	}
	
	// Unlock was selected (has to be public for the unlock slider)
	public void UnlockAction()
	{
		StoreManager.GetItem(0);
	}

	// Restore purchases was pressed
	private void RestoreAction() 
	{
		StoreManager.Restore();
	}
	
	// Called when the user hits the escape button
	public void EscapeButtonAction()
	{
		// Leave the store
		BackAction();
	}
}
