/*
 * The cursor drawn on the phone's screen: Init shows it for the phone's raycaster, with the screen
 * resolution and whether it is locked read through the given functions each time; Hide puts it away.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Baking.GUI.PhoneUI
{
    public class WorldSpaceVirtualCursor : MonoBehaviour
    {
        public GraphicRaycaster Raycaster { get; private set; }

        public Func<Vector2> Resolution { get; private set; }

        public Func<bool> Locked { get; private set; }

        public void Init(GraphicRaycaster raycaster, Func<Vector2> resolution, Func<bool> locked)
        {
            Raycaster = raycaster;
            Resolution = resolution;
            Locked = locked;
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
