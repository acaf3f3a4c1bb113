using UnityEngine;

//Turns off mouse event sending for the camera it is attached to
public class EventMaskDisabler : MonoBehaviour
{
    void Awake()
    {
        Camera cam = GetComponent<Camera>();
        if (cam != null)
        {
            cam.eventMask = 0;
        }
    }
}
