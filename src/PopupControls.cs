using UnityEngine;

public class PopupControls : MonoBehaviour, IEscapeBackable
{
	
	/*******************************************
	* FUNCTIONS - Control                      *
	*******************************************/
 	// Manages visibility
	public void Toggle(bool enable)
	{
		gameObject.SetActive(enable);
	}
	
	public bool IsActive()
	{
		return gameObject.activeSelf;
	}
	
	/*******************************************
	* FUNCTIONS - Button handling              *
	*******************************************/
	private void SwipeAction()
	{
		Options.SteeringWithGyro = false;
		Continue();
	}
	
	private void TiltAction()
	{
		Options.SteeringWithGyro = true;
		Continue();
	}
	
	private void Continue()
	{
		// Go to choosing cars
		MenuController.instance.ControlsChosen();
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
	
	private void CancelAction()
	{
		MenuController.instance.ControlsCancelled();
	}
	
	// Called when the user hits the escape button
	public void EscapeButtonAction()
	{
		CancelAction();
	}
}
