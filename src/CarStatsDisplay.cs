/*
 * Shows a car's speed, acceleration and handling as three mesh bars, passing each value unchanged
 * to its bar's `SetProgress`.
 */
using UnityEngine;

public class CarStatsDisplay : MonoBehaviour
{
    public MeshBar speedBar;

    public MeshBar accelBar;

    public MeshBar handlingBar;

    public void SetStats(float speed, float accel, float handling)
    {
        speedBar.SetProgress(speed);
        accelBar.SetProgress(accel);
        handlingBar.SetProgress(handling);
    }
}
