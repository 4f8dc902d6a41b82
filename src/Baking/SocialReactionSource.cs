/*
 * What a social reaction was given for.
 */
namespace Baking
{
    public enum SocialReactionSource
    {
        SalesQuality,
        SalesDecoration
    }
}
