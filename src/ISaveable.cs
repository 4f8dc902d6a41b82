/*
 * An object registered with the save manager: it writes its state as a pack. Packs are written in
 * descending SavePriority; SaveInDefaultSave says whether it also belongs in a default save.
 */
public interface ISaveable
{
    bool SaveInDefaultSave { get; }

    int SavePriority { get; }

    ISavePack SaveYourself();
}
