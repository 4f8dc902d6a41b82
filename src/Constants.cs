/*
 * The game's fixed values: the field of view range and the default settings, read from the
 * DefaultSettings text resource, that fill in any setting the settings file and PlayerPrefs lack.
 */
using CS.Settings;
using UnityEngine;

public class Constants
{
    public const float fovDefaultValue = 60f;
    public const float MinFov = 50f;
    public const float MaxFov = 90f;

    private static INI defaultSettings;

    public static INI DefaultSettings
    {
        get
        {
            if (defaultSettings == null)
            {
                defaultSettings = new INI();
                defaultSettings.LoadFromString(Resources.Load<TextAsset>("DefaultSettings").text);
            }

            return defaultSettings;
        }
    }
}
