/*
 * The game's social media data that SocialMediaManager holds.
 */
using System;

[Serializable]
public class TwitterData
{
}
