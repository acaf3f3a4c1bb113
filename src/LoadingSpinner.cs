/*
 * Turns each spinner about its Z axis by the speed at the same index, scaled by frame time.
 * `speeds` needs at least as many entries as `spinners`.
 */
using UnityEngine;

public class LoadingSpinner : MonoBehaviour
{
    public Transform[] spinners;

    public float[] speeds;

    void Update()
    {
        for (int i = 0; i < spinners.Length; i++ )
        {
            spinners[i].Rotate(0, 0, speeds[i] * Time.deltaTime);
        }
    }
}
