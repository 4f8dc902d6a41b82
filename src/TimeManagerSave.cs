/*
 * The saved state of a date-and-time clock; each clock saves its own kind. Applying a loaded save
 * hands it to the current service's clock, and the service's day flow starts the loaded day, so the
 * clock runs on from the saved time.
 */
using System;

[Serializable]
public class TimeManagerSave : ISavePack
{
    public void AfterLoad()
    {
        DateTimeTimeManager time = Game.CurrentGameService?.Time as DateTimeTimeManager;
        if (time != null)
        {
            time.ApplySaveData(this);
            Game.CurrentGameService.DayFlow.StartLoadedDay();
        }
    }
}
