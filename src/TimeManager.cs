/*
 * The clock of a game day: it is stopped while the next day is prepared and runs once the day
 * starts.
 */
using System;

public class TimeManager
{
    public bool timeRunning;

    public void Initialize(Action initialized)
    {
        InitializeInternal(initialized);
    }

    protected virtual void InitializeInternal(Action initialized)
    {
        initialized?.Invoke();
    }

    public virtual void PrepareNextDay()
    {
        timeRunning = false;
    }

    public virtual void StartDay()
    {
        timeRunning = true;
    }

    public virtual void SkipToNextDayPhase()
    {
    }
}
