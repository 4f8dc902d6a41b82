/*
 * Runs a game day: PrepareDay readies the service's time for the next day, StartDay starts it and
 * EndDay stops it. A started day gives the perks used a number of times a day their uses back.
 */
using System.Linq;
using LanleTix;

public class DayFlowManager
{
    public bool DayStarted { get; private set; }

    public bool DuringNextDayCoroutine { get; protected set; }

    public virtual void PrepareDay()
    {
        Game.CurrentGameService.Time.PrepareNextDay();
    }

    public virtual void StartDay()
    {
        OnDayStarted();
        Game.CurrentGameService.Time.StartDay();
    }

    public virtual void EndDay()
    {
        OnDayEnded();
        Game.CurrentGameService.Time.timeRunning = false;
    }

    protected void OnDayEnded()
    {
        DayStarted = false;
    }

    protected void OnDayStarted()
    {
        DayStarted = true;

        if (TemporalSingleton<SkillSystem>.Me != null)
        {
            foreach (MultiplePerDayPerk perk in TemporalSingleton<SkillSystem>.Me.GetAllPerks().OfType<MultiplePerDayPerk>())
            {
                perk.ResetUsages();
            }
        }
    }
}
