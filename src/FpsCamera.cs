/*
 * The player's first-person camera; it is switched on while the kitchen is played.
 */
using LanleTix;

public class FpsCamera : TemporalSingleton<FpsCamera>
{
    public bool CameraActive { get; private set; }

    public void SetCameraActive(bool active)
    {
        CameraActive = active;
    }
}
