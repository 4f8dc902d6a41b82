/*
 * The photo mode; BlockPhotomode keeps the player from entering it, PhotoModeEnabled is true while
 * it is on.
 */
using LanleTix;

public class PhotoModeEffects : Singleton<PhotoModeEffects>
{
    public bool BlockPhotomode { get; set; }

    public bool PhotoModeEnabled { get; set; }
}
