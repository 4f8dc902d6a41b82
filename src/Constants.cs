/*
 * The game's fixed values: the field of view range, the fame levels, the fluid settings, the star
 * and refund thresholds of a dish, and the default settings, read from the DefaultSettings text resource, that fill in any setting the
 * settings file and PlayerPrefs lack.
 */
using System.Collections.Generic;
using System.Linq;
using CS.Settings;
using LanleTix;
using UnityEngine;

public class Constants : Singleton<Constants>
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

    [SerializeField]
    private List<FameLevelInfo> fameLevels = new List<FameLevelInfo>();

    public FluidInfos fluidInfos = new FluidInfos();

    /// <summary>
    /// A dish of at most this many half stars may be refunded.
    /// </summary>
    public float DishRefundLevel = 2f;

    [SerializeField]
    private List<float> starsThresholds = new List<float>();

    /// <summary>
    /// A dish earns one half star for each threshold its score reaches.
    /// </summary>
    public int GetStars(float score)
    {
        return starsThresholds.Count(threshold => score >= threshold);
    }

    /// <summary>
    /// Levels past the last one answer the last level.
    /// </summary>
    public FameLevelInfo GetFameLevelInfo(int level)
    {
        return fameLevels[Mathf.Clamp(level, 0, fameLevels.Count - 1)];
    }
}
