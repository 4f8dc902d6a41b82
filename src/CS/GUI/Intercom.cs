/*
 * The kitchen's intercom: unless it is locked, it takes the next intercom event queued in the
 * EventsManager and shows it for messageDuration seconds.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CS.GUI
{
    public class Intercom : MonoBehaviour
    {
        public enum Speaker
        {
            Cook
        }

        public enum Attitude
        {
            Negative
        }

        public float messageDuration = 5f;
        private float shownUntil;

        public bool Locked { get; set; }
        public IntercomEvent Current { get; private set; }

        private void Update()
        {
            if (Current != null && Time.time >= shownUntil)
            {
                Current = null;
            }

            List<IntercomEvent> queued = EventsManager.Me.IntercomEvents;
            if (Current == null && !Locked && queued.Count > 0)
            {
                Current = queued[0];
                queued.RemoveAt(0);
                shownUntil = Time.time + messageDuration;
            }
        }
    }
}
