/*
 * The window that asks before the day is skipped: accepting calls what it was opened for, and closes
 * it when asked to; declining closes it.
 */
using System;

namespace CS.GUI
{
    public class SkipDayWindow : GUIGenericWindow
    {
        private Action onAccept;
        private bool closeOnAccept;

        public void InitBeforeOpen(Action onAccept, bool closeOnAccept)
        {
            this.onAccept = onAccept;
            this.closeOnAccept = closeOnAccept;
        }

        public void Accept()
        {
            onAccept?.Invoke();
            if (closeOnAccept)
            {
                CloseWindow();
            }
        }

        public void Decline()
        {
            CloseWindow();
        }
    }
}
