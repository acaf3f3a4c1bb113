/*
 * Button with sound that deactivates itself at Start when StoreManager cannot restore.
 */
using UnityEngine;

public class RestoreButton : ButtonWithSound
{
	private void Start()
	{
		if (!StoreManager.CanRestore())
		{
			gameObject.SetActive(false);
		}
	}
}
