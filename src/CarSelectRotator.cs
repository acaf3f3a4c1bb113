/*
 * Sways the object about its local Y axis between -10 and +10 degrees along a sine wave with a
 * period of 4π (about 12.6) seconds. The X and Z angles read in `Awake` are kept.
 */
using UnityEngine;

public class CarSelectRotator : MonoBehaviour
{
    private Transform tf;

    private float currentAngle;

    private Vector3 currentRotation;

    void Awake()
    {
        tf = transform;
        currentRotation = tf.localEulerAngles;
    }

    void Update()
    {
        currentRotation.y = Mathf.Sin(Time.time / 2) * 10;
        tf.localEulerAngles = currentRotation;
    }
}
