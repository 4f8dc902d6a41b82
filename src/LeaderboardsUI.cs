/*
 * The leaderboards session's interface.
 */
using LanleTix;

/// <summary>
/// A scene-scoped singleton whose IsInitialized turns true once Init has run.
/// </summary>
public class LeaderboardsUI : TemporalSingleton<LeaderboardsUI>
{
    public bool IsInitialized { get; private set; }

    public void Init()
    {
        IsInitialized = true;
    }
}
