/*
 * The photo mode; BlockPhotomode keeps the player from entering it.
 */
using LanleTix;

public class PhotoModeEffects : Singleton<PhotoModeEffects>
{
    public bool BlockPhotomode { get; set; }
}
