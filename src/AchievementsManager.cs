/*
 * Sends the game's achievement events to the gaming platform: each event advances the platform
 * stat of its name.
 */
using BC.GamingPlatforms;
using WIUtils;

public class AchievementsManager : Singleton<AchievementsManager>
{
    public enum Action
    {
        NoRefundDay
    }

    public void ExecuteEvent(Action achievementEvent)
    {
        GamingPlatformManager.StatsAchievements.IncrementStatForAchievements(achievementEvent.ToString(), 1);
    }
}
