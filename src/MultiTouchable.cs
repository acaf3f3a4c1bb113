using UnityEngine;

//Custom minimalistic interface expanding MonoBehavior, to use with custom MTouchSCamController input manager.

public abstract class MultiTouchable : MonoBehaviour
{

    public virtual void OnTouchDown(Vector2 position)
    {
    }
    public virtual void OnTouchDrag(Vector2 position)
    {
    }
    public virtual void OnTouchUp()
    {
    }
}
