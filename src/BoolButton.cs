using UnityEngine;

/// <summary>
/// A driving button: pressed from touch down to touch up.
/// </summary>
public class BoolButton : MultiTouchable
{
	public bool pressed;

	public override void OnTouchDown(Vector2 position)
	{
		pressed = true;
	}

	public override void OnTouchUp()
	{
		pressed = false;
	}
}
