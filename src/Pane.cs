/*
 * Base pane whose visibility is its GameObject's own active flag; subclasses may override every
 * hook.
 */
using UnityEngine;

public class Pane : MonoBehaviour {
	
	// Manages visibility
	public virtual void Toggle(bool enable)
	{
		gameObject.SetActive(enable);
	}

	public virtual bool IsActive()
	{
		return gameObject.activeSelf;
	}
	
	public virtual void CancelButtonAction()
	{}
}
