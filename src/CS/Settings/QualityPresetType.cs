/*
 * The video quality presets; Custom takes each quality setting from video_custom.
 */
namespace CS.Settings
{
    public enum QualityPresetType
    {
        Low = 0,
        Medium = 1,
        High = 2,
        Ultra = 3,
        Custom = 4
    }
}
