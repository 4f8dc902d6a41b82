/*
 * The player's first-person camera, carried by the player's body; it is switched on while the
 * kitchen is played.
 */
using LanleTix;
using UnityEngine;

public class FpsCamera : TemporalSingleton<FpsCamera>
{
    protected override void Init()
    {
        gameObject.AddComponent<Camera>();
        transform.SetParent(Player.Me.transform, true);
    }

    public bool CameraActive { get; private set; }

    public void SetCameraActive(bool active)
    {
        CameraActive = active;
    }
}
