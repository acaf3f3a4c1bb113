/*
 * Raycasts each new touch from the camera and pairs every finger that hit a MultiTouchable with
 * that object, keyed by fingerId, until the finger lifts. Update walks all touches every frame.
 * Began sends OnTouchDown and records the pair, Moved forwards positions through OnTouchDrag, and
 * Ended or Canceled sends OnTouchUp and drops the pair. Toggle(false) deactivates the object and
 * releases every held object through Clear.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Custom minimalistic multi-touch input controller, to check touches against object managed by MultiTouchable class,
/// sends messages to all touched objects.
/// </summary>
public class MTouchSCamController : MonoBehaviour
{
    private MultiTouchable touchedObject;
    public Camera cam;
    private Touch touch;
    private RaycastHit hit;
    private Ray ray;

    public LayerMask layerMask;
    private int layerMaskVal;
    public int distance = 100;

    /// <summary>
    /// Holds one entry per finger that currently holds an object; fingers whose touch began on
    /// nothing are never stored, so their later phases are ignored.
    /// </summary>
    private Dictionary<int, MultiTouchable> touchedObjects = new Dictionary<int, MultiTouchable>();

    void Awake()
    {
        // Input.multiTouchEnabled is global, and STouchSCamController sets it to false in its own
        // Awake, so with both in a scene the one that wakes last decides.
        Input.multiTouchEnabled = true;
        // The mask is read only once, so changing layerMask after Awake has no effect on the
        // raycasts.
        layerMaskVal = layerMask.value;
    }

    void Start()
    {
        if (!cam)
            cam = Camera.main;
    }

    void Update()
    {
    	for (int i = 0 ; i < Input.touchCount; i++) {
            touch = Input.GetTouch(i);
            // Stationary touches match no case and do nothing.
            switch (touch.phase)
            {
                case TouchPhase.Ended:
                case TouchPhase.Canceled:

                    if (touchedObjects.ContainsKey(touch.fingerId))
                    {
                        touchedObject = touchedObjects[touch.fingerId];
                        // The Unity null check skips an object destroyed while touched, but the
                        // finger entry is removed either way.
                        if (touchedObject)
                            touchedObject.OnTouchUp();

                        touchedObjects.Remove(touch.fingerId);
                    }

                    break;
                case TouchPhase.Moved:
                    if (touchedObjects.ContainsKey(touch.fingerId))
                    {
                        touchedObject = touchedObjects[touch.fingerId];
                        if (touchedObject)
                            touchedObject.OnTouchDrag(touch.position);
                        else
                        {
                            // A destroyed target ends the pairing without any OnTouchUp call.
                            touchedObjects.Remove(touch.fingerId);
                        }
                    }
                    break;
                case TouchPhase.Began:
                    ray = cam.ScreenPointToRay(touch.position);
                    hit = new RaycastHit();
                    if (Physics.Raycast(ray, out hit, distance, layerMaskVal))
                    {
                        touchedObject = hit.transform.GetComponent<MultiTouchable>();
                        if (touchedObject)
                        {
                            touchedObject.OnTouchDown(touch.position);
                            touchedObjects.Add(touch.fingerId, touchedObject);
                        }
                    }
                    break;
             
            }
    	}
    }

    public void Toggle(bool enable)
    {
        gameObject.SetActive(enable);
        if (!enable)
        {
            Clear();
        }
    }

    public void Clear()
    {
        foreach (MultiTouchable obj in touchedObjects.Values)
        {
            obj.OnTouchUp();
        }
        touchedObjects.Clear();
    }

    public bool IsActive()
    {
        return gameObject.activeSelf;
    }
}
