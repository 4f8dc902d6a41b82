/*
 * Singleton that holds a TwitterData object for other code to read.
 */
using LanleTix;

public class SocialMediaManager : Singleton<SocialMediaManager>
{
    public TwitterData TwitterData;
}
