/*
 * A game day's clock that keeps a date and time. Once its day has started it is told every frame,
 * while it is the current service's clock and its time runs, how many seconds passed; what the
 * time does with them is up to the kind of clock, which reports the new time of day to listeners.
 * It saves what its kind of clock creates as its save data.
 */
using System;
using System.Collections;
using UnityEngine;

public class DateTimeTimeManager : TimeManager, ISaveable
{
    private bool updating;

    public DateTime CurrentDateTime { get; protected set; } = DateTime.Today;

    public event Action<TimeSpan> TimeOfDayChanged;

    public bool SaveInDefaultSave => false;

    public int SavePriority => 0;

    public ISavePack SaveYourself()
    {
        return CreateSaveInstance();
    }

    protected virtual TimeManagerSave CreateSaveInstance()
    {
        return new TimeManagerSave();
    }

    public virtual void ApplySaveData(TimeManagerSave timeManagerSave)
    {
    }

    public override void StartDay()
    {
        base.StartDay();

        if (!updating)
        {
            Game.Coroutines.StartCoroutine(UpdateEveryFrame());
        }
    }

    public virtual void UpdateDayTime(float timeInRealSecondsSinceLastCheck)
    {
    }

    protected void UpdateEvents(TimeSpan timeOfDay)
    {
        TimeOfDayChanged?.Invoke(timeOfDay);
    }

    private IEnumerator UpdateEveryFrame()
    {
        updating = true;

        while (Game.CurrentGameService?.Time == this)
        {
            yield return null;

            if (timeRunning && Game.CurrentGameService?.Time == this)
            {
                UpdateDayTime(Time.deltaTime);
            }
        }

        updating = false;
    }
}
