/*
 * One save: the packs of every registered saveable, in the order they were written, with the
 * binary payloads that some packs carry. ApplyLoad hands the payloads to every pack and then lets
 * each pack write itself back into the game; then the packs that ask for it act on the whole load.
 */
using System.Collections.Generic;
using System.Linq;

public class CookingSave
{
    public List<ISavePack> Packs { get; } = new List<ISavePack>();
    public Dictionary<int, byte[]> BinaryPayloads { get; } = new Dictionary<int, byte[]>();

    public T FindSaveData<T>() where T : class, ISavePack
    {
        return Packs.OfType<T>().FirstOrDefault();
    }

    public void ApplyLoad()
    {
        foreach (ISavePack pack in Packs)
        {
            pack.DeserializeBinary(BinaryPayloads);
        }

        foreach (ISavePack pack in Packs)
        {
            pack.AfterLoad();
        }

        foreach (ILoadActionsHandler handler in Packs.OfType<ILoadActionsHandler>())
        {
            handler.HandleAfterLoadAll();
        }
    }
}
