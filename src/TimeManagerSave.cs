/*
 * The saved state of a date-and-time clock; each clock saves its own kind. Applying a loaded save
 * hands it to the current service's clock, which then runs on from the saved time.
 */
using System;

[Serializable]
public class TimeManagerSave : ISavePack
{
    public void AfterLoad()
    {
        DateTimeTimeManager time = Game.CurrentGameService?.Time as DateTimeTimeManager;
        time?.ApplySaveData(this);
        time?.StartDay();
    }
}
