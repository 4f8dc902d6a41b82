/*
 * Runs a food network session: StartingTime is the session's length in seconds and GameTime the
 * time left.
 */
using LanleTix;

public class FoodNetworkManager : TemporalSingleton<FoodNetworkManager>
{
    public static float StartingTime;
    public static float GameTime;

    public bool IsRunning { get; private set; }

    public void Init()
    {
        IsRunning = true;
    }
}
