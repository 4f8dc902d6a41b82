/*
 * The kitchen's timed events; RefreshEvents rebuilds them for the loaded game.
 */
using LanleTix;

public class EventsManager : Singleton<EventsManager>
{
    public int RefreshCount { get; private set; }

    public void RefreshEvents()
    {
        RefreshCount++;
    }
}
