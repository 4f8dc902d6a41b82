/*
 * Runs a game day: PrepareDay readies the service's time for the next day and StartDay starts it.
 * A started day gives the perks used a number of times a day their uses back.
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
