/*
 * Runs a game day: PrepareDay readies the service's time for the next day, not started yet,
 * StartDay starts it and EndDay stops it. A started day gives the perks used a number of times a
 * day their uses back. Listeners are told when a day starts and ends. The end-of-day steps of the
 * kitchen's objects are hooks for the day flows that run an end-of-day sequence; the base kitchen has none to process.
 */
using System;
using System.Collections;
using System.Linq;
using LanleTix;

public class DayFlowManager
{
    public bool IsDayStarted { get; private set; }

    public event Action DayStarted;

    public event Action DayEnded;

    public bool DuringNextDayCoroutine { get; protected set; }

    public virtual void PrepareDay()
    {
        IsDayStarted = false;
        Game.CurrentGameService.Time.PrepareNextDay();
    }

    public virtual void StartDay()
    {
        OnDayStarted();
        Game.CurrentGameService.Time.StartDay();
    }

    /// <summary>
    /// A day continued from a save is a started day: it starts as a new one does, from the state
    /// the save applied.
    /// </summary>
    public virtual void StartLoadedDay()
    {
        StartDay();
    }

    public virtual void EndDay()
    {
        OnDayEnded();
        Game.CurrentGameService.Time.timeRunning = false;
    }

    protected void OnDayEnded()
    {
        IsDayStarted = false;
        DayEnded?.Invoke();
    }

    /// <summary>
    /// The day's clock stops as soon as the day starts ending.
    /// </summary>
    protected void OnStartDayEndingProcess()
    {
        Game.CurrentGameService.Time.timeRunning = false;
    }

    protected virtual IEnumerator CloseBoxOfStuff()
    {
        yield break;
    }

    protected virtual IEnumerator CompleteCurrentStrategy()
    {
        yield break;
    }

    protected virtual IEnumerator LockPlayerStand()
    {
        yield break;
    }

    protected virtual void ProcessTimersAtEndOfDay()
    {
    }

    protected virtual void ProcessInfiniteProductsAtEndOfDay()
    {
    }

    protected virtual void ProcessSwitchesAtEndOfDay()
    {
    }

    protected virtual void ProcessMicrowavesAtEndOfDay()
    {
    }

    protected virtual void ProcessPhonesAtEndOfDay()
    {
    }

    protected virtual void ProcessPerksAtEndOfDay()
    {
    }

    protected virtual void ProcessPlayerMovableAtEndOfDay()
    {
    }

    protected void OnDayStarted()
    {
        IsDayStarted = true;

        if (TemporalSingleton<SkillSystem>.Me != null)
        {
            foreach (MultiplePerDayPerk perk in TemporalSingleton<SkillSystem>.Me.GetAllPerks().OfType<MultiplePerDayPerk>())
            {
                perk.ResetUsages();
            }
        }

        DayStarted?.Invoke();
    }
}
