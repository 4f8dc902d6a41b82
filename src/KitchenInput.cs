/*
 * The player's pointer input in the kitchen: mouse axes are scaled by the mouse sensitivity from
 * the settings; the input can be locked, the player's movement switched off, and the cursor locked
 * or shown.
 */
using CS.Settings;

public class KitchenInput
{
    public float mouseSensitivity = INI.GlobalConfig.GetFloat("mouse", "sensitivity", 1f);

    public bool IsLocked { get; set; }
    public bool PlayerMovementEnabled { get; set; } = true;
    public bool CursorLocked { get; private set; } = true;
    public bool CursorVisible { get; private set; }

    public void SetCursor(bool locked, bool visible)
    {
        CursorLocked = locked;
        CursorVisible = visible;
    }
}
