/*
 * One phone pop-up: the app it is for, its icon and count, whether it is shown as a plain counter,
 * and the order, summary or quest it carries, if any.
 */
using UnityEngine;

namespace Baking.GUI.PhoneUI
{
    public struct NotificationData
    {
        public MobileApp mobileApp;
        public Sprite sprite;
        public int count;
        public bool visible;
        public object data;
    }
}
