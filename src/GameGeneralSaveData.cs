/*
 * GameManager's pack: the kitchen ID, the content IDs and the game state. LoadGame reads it
 * directly, so applying it does nothing more.
 */
using System.Collections.Generic;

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

    public void AfterLoad()
    {
    }

    public void BeforeSave()
    {
    }

    public bool BinaryData(out int id, out byte[] data)
    {
        id = int.MinValue;
        data = null;
        return false;
    }

    public void DeserializeBinary(Dictionary<int, byte[]> data)
    {
    }
}
