/*
 * The classic kitchen's day: preparing it counts a new day and clears the daily stats, starting it
 * gives the day's quests, and ending it checks them and pays their rewards, then opens the skill
 * window, after which the next day starts.
 */
public class ClassicDayFlowManager : DayFlowManager
{
    private readonly DailyQuestsManager dailyQuests;

    public ClassicDayFlowManager(DailyQuestsManager dailyQuests)
    {
        this.dailyQuests = dailyQuests;
    }

    public override void PrepareDay()
    {
        PlayerStats.Me.ResetDailyStats();
        PlayerStats.Me.DayNum++;
        base.PrepareDay();
    }

    public override void StartDay()
    {
        base.StartDay();
        dailyQuests.StartDayQuests(PlayerStats.Me.DayNum);
    }

    public override void EndDay()
    {
        dailyQuests.CheckDayQuests();
        base.EndDay();
        Game.UIFacade.ShowSkillScreen(delegate
        {
            PrepareDay();
            StartDay();
        });
    }
}
