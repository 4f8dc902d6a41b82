/*
 * The saved state of a date-and-time clock; each clock saves its own kind. Applying a loaded save
 * hands it to the current service's clock.
 */
using System;

[Serializable]
public class TimeManagerSave : ISavePack
{
    public void AfterLoad()
    {
        (Game.CurrentGameService?.Time as DateTimeTimeManager)?.ApplySaveData(this);
    }
}
