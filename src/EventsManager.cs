/*
 * The kitchen's timed events; RefreshEvents rebuilds them for the loaded game. Intercom events wait
 * in IntercomEvents until the kitchen's intercom tells them, a priority one ahead of the others.
 */
using System.Collections.Generic;
using CS.GUI;
using LanleTix;

public class EventsManager : Singleton<EventsManager>
{
    public int RefreshCount { get; private set; }
    public List<IntercomEvent> IntercomEvents { get; } = new List<IntercomEvent>();

    public void RefreshEvents()
    {
        RefreshCount++;
    }

    public void CreateIntercomCustomEvent(string name, Intercom.Speaker speaker, Intercom.Attitude attitude, string[] lines, bool priority)
    {
        IntercomEvent intercomEvent = new IntercomEvent { Name = name, Speaker = speaker, Attitude = attitude, Lines = lines };
        IntercomEvents.Insert(priority ? 0 : IntercomEvents.Count, intercomEvent);
    }
}
