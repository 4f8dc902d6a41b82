/*
 * The player's first-person camera; it is switched on while the kitchen is played.
 */
using LanleTix;
using UnityEngine;

public class FpsCamera : TemporalSingleton<FpsCamera>
{
    protected override void Init()
    {
        gameObject.AddComponent<Camera>();
    }

    public bool CameraActive { get; private set; }

    public void SetCameraActive(bool active)
    {
        CameraActive = active;
    }
}
