/*
 * The player's pointer input in the kitchen; mouse axes are scaled by the mouse sensitivity from
 * the settings.
 */
using CS.Settings;

public class KitchenInput
{
    public float mouseSensitivity = INI.GlobalConfig.GetFloat("mouse", "sensitivity", 1f);
}
