/*
 * Shows whether the kitchen GUI's intercom is locked and toggles the lock. InvokeCustomIntercom
 * queues an intercom event carrying caller-supplied text.
 */
using CS.GUI;
using UnityEngine;
using WorldGraph;

namespace DebugOptions
{
    public class IntercomeDebug : ToolDebugBase
{
    public override GameState ContentState => ContentDebugExtensions.NonMenuState(this);
    public override string DebugName => "Intercom";

    public override void DrawContent()
    {
        // Draws nothing until the kitchen GUI and its intercom exist.
        if (GUIKitchen.Me && GUIKitchen.Me.intercom != null)
        {
            GUILayout.Label("INTERCOM. Locked: " + GUIKitchen.Me.intercom.Locked.ToString(), EditorLayoutSize.XXL);

            if (GUILayout.Button((GUIKitchen.Me.intercom.Locked ? "UNLOCK" : "LOCK") + " INTERCOM", EditorLayoutSize.XXL))
            {
                GUIKitchen.Me.intercom.Locked = !GUIKitchen.Me.intercom.Locked;
            }
        }
    }

    /// <summary>
    /// Sends the text as the only element of the event's string array, spoken by the cook with a
    /// negative attitude under the event name "CUSTOM".
    /// </summary>
    public void InvokeCustomIntercom(string CustomText)
    {
        EventsManager.Me.CreateIntercomCustomEvent("CUSTOM", Intercom.Speaker.Cook, Intercom.Attitude.Negative, new string[1] { CustomText }, false);
    }
}
}
