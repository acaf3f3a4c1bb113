/*
 * Popup that hides itself by deactivating its GameObject when its cancel action runs.
 */
using UnityEngine;

public class Popup : MonoBehaviour
{
	private void Hide()
	{
		gameObject.SetActive(false);
	}
	
	/*******************************************
 	* FUNCTIONS - Button handling              *
 	*******************************************/
 	
 	private void CancelAction()
 	{
 		Hide();
 	}
}
