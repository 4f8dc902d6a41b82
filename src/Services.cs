/*
 * Reaches the game's services by their type, as Game.Services does.
 */
public static class Services
{
    public static T GetService<T>() where T : GameService, new()
    {
        return Game.Services.GetService<T>();
    }
}
