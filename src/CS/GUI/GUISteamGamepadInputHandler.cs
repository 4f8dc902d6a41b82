/*
 * Text entry by gamepad for a search field: selecting the field under gamepad control opens the
 * platform's text window, and its closing hands the entered text to WindowClosed. The platform
 * layer here has no text window of its own, so the text comes back as it was.
 */
using System;

namespace CS.GUI
{
    public class GUISteamGamepadInputHandler
    {
        private bool initialized;

        public event Action<string> WindowClosed;

        public void Init()
        {
            initialized = true;
        }

        public void Deinit()
        {
            initialized = false;
        }

        public void OpenWindow(string currentText)
        {
            if (initialized && Game.Input.JoystickControl)
            {
                WindowClosed?.Invoke(currentText);
            }
        }
    }
}
