/*
 * Text entry with a gamepad: while initialized and under joystick control, selecting a text field
 * opens the gaming platform's on-screen keyboard, whose closing hands the typed text back. This
 * build's platform layer has no on-screen keyboard, so the window never opens.
 */
using System;

namespace CS.GUI
{
    public class GUISteamGamepadInputHandler
    {
        public event Action<string> WindowClosed;

        public bool Initialized { get; private set; }

        public void Init()
        {
            Initialized = true;
        }

        public void Deinit()
        {
            Initialized = false;
        }

        public void OpenWindow(string currentText)
        {
        }
    }
}
