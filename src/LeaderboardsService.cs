/*
 * The game's leaderboards: the data of the current session.
 */
public class LeaderboardsService
{
    public LeaderboardsSessionData SessionData { get; } = new LeaderboardsSessionData();
}
