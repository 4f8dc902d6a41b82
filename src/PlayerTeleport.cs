/*
 * A ladder that takes the player between the shelter's environment scenes.
 */
public class PlayerTeleport : Clickable
{
    public Shelter.EnvironmentScene.EnvironmentSceneType EnvironmentType;
    public bool usable = true;

    public bool CanUseTeleport()
    {
        return usable;
    }
}
