using UnityEngine;

/// <summary>
/// A menu button: on touch down it plays the button sound and sends its action, a method name, to
/// the target object.
/// </summary>
public class ButtonWithSound : Touchable
{
	public GameObject target;
	public string action;

	public override void OnTouchDown()
	{
		AudioControl.instance.Play(SoundType.Button);
		target.SendMessage(action);
	}
}
