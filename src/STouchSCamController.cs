/*
 * Single-touch counterpart of MTouchSCamController: it follows only the first touch each frame and
 * keeps at most one Touchable. A Began touch raycasts from the camera and sends OnTouchDown to the
 * hit Touchable, Moved sends OnTouchDrag, and Ended or Canceled sends OnTouchUp and forgets the
 * object.
 */
using UnityEngine;

/// <summary>
/// Custom minimalistic single-touch input controller, to check touches against object managed by Touchable class,
/// and send messages to that specific class.
/// </summary>
public class STouchSCamController : MonoBehaviour
{
    private Touchable touchedObject;
    public Camera cam;
    private Touch touch;
    private RaycastHit hit;
    private Ray ray;

    public LayerMask layerMask;
    private int layerMaskVal;
    public int distance = 100;

    void Awake()
    {
        // Turns off multi-touch globally, which also affects MTouchSCamController if that
        // component woke earlier.
        Input.multiTouchEnabled = false;
        layerMaskVal = layerMask.value;
    }

    void Start()
    {
        if (!cam)
            cam = Camera.main;
    }

    void Update()
    {
        if (Input.touchCount > 0)
        {
            // With multi-touch off, only index 0 is read and other touches are ignored.
            touch = Input.GetTouch(0);
            switch (touch.phase)
            {
                case TouchPhase.Ended:
                case TouchPhase.Canceled:
                    if (touchedObject)
                    {
                        touchedObject.OnTouchUp();
                        touchedObject = null;
                    }
                    break;
                case TouchPhase.Moved:
                    if (touchedObject)
                        touchedObject.OnTouchDrag();
                    break;
                case TouchPhase.Began:
                    ray = cam.ScreenPointToRay(touch.position);
                    hit = new RaycastHit();
                    if (Physics.Raycast(ray, out hit, distance, layerMaskVal))
                    {
                        // A hit without a Touchable sets touchedObject to null, while a raycast
                        // that hits nothing leaves the previous value in place.
                        touchedObject = hit.transform.GetComponent<Touchable>();
                        if (touchedObject)
                            touchedObject.OnTouchDown();
                    }
                    break;
            }
        }
        
    }

    public void Toggle(bool enable)
    {
        gameObject.SetActive(enable);
        // Releasing here matters because a deactivated object gets no Update, so it would never
        // see the Ended phase.
        if (!enable && touchedObject)
        {
            touchedObject.OnTouchUp();
            touchedObject = null;
        }
    }

    public bool IsActive()
    {
        return gameObject.activeSelf;
    }

}
