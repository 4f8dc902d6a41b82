/*
 * What the phone's launcher knows of an app: its name, icon and notification icon, and whether it
 * is offered in the sandbox modes.
 */
using System;
using UnityEngine;

namespace Baking.GUI.PhoneUI
{
    [Serializable]
    public class MobileAppData
    {
        public string appName;
        public Sprite icon;
        public Sprite notificationIcon;
        public bool shouldBeAvaiableInSandbox;
    }
}
