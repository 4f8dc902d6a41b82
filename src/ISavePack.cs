/*
 * The data that one ISaveable writes into a save. BeforeSave runs as the save is written and
 * AfterLoad when a loaded save is applied; a pack may also carry one binary payload under an ID.
 * A pack that needs none of these keeps the defaults: nothing to do, and no binary payload.
 */
using System.Collections.Generic;

public interface ISavePack
{
    void AfterLoad()
    {
    }

    void BeforeSave()
    {
    }

    bool BinaryData(out int id, out byte[] data)
    {
        id = int.MinValue;
        data = null;
        return false;
    }

    void DeserializeBinary(Dictionary<int, byte[]> data)
    {
    }
}
