/*
 * The video settings that a quality preset sets; with the custom preset each is kept on its own.
 */
namespace CS.Settings
{
    public enum QualityType
    {
        Fullscreen,
        Resolution,
        VerticalSynchronization,
        TextureQuality,
        ShadowQuality,
        AntiAliasing
    }
}
