/*
 * Tells the baking mode's listeners, such as its tutorials, when the phone is used, closed or put
 * away.
 */
using System;

namespace Baking
{
    public class SmartphoneEvents
    {
        public event Action SmartphoneUsed;

        public event Action WindowClosed;

        public event Action WindowHidden;

        public void NotifySmartphoneUsed() => SmartphoneUsed?.Invoke();

        public void NotifyCloseWindow() => WindowClosed?.Invoke();

        public void NotifyHideWindow() => WindowHidden?.Invoke();
    }
}
