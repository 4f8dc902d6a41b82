/*
 * How people react to a sold pastry on social media.
 */
namespace Baking
{
    public enum SocialReactionType
    {
        Like,
        Heart,
        Wow,
        Sad,
        Angry
    }
}
