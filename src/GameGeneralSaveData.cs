/*
 * GameManager's pack: the kitchen ID, the content IDs and the game state. LoadGame reads it
 * directly, so applying it does nothing more.
 */
public class GameGeneralSaveData : ISavePack
{
    public string kitchenId;
    public string[] contentIDCollection;
    public GameState gameState;

    public GameGeneralSaveData()
    {
    }

    public GameGeneralSaveData(string kitchenId, string[] contentIDCollection, GameState gameState)
    {
        this.kitchenId = kitchenId;
        this.contentIDCollection = contentIDCollection;
        this.gameState = gameState;
    }
}
