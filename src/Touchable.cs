using UnityEngine;

/// <summary>
/// Custom minimalistic interface expanding MonoBehavior, to use with custom STouchSCamController input manager.
/// </summary>
public abstract class Touchable : MonoBehaviour
{
    public virtual void OnTouchDown()
    {
    }
    public virtual void OnTouchDrag()
    {
    }
    public virtual void OnTouchUp()
    {
    }
}
