/*
 * The base of the game's windows: opening shows the window unless it cannot be shown now, closing
 * hides it. FullyVisible is true while it is open, and the open windows are listed; a window that
 * has been destroyed no longer counts as open. CheckCursor hides the cursor under joystick control
 * when the window wants it so. Windows that open and close in their own way report it through
 * OnWindowOpened and OnWindowClosed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CS.GUI
{
    public class GUIGenericWindow : MonoBehaviour
    {
        protected virtual bool CanBeShown => true;

        protected virtual bool ShouldHideCursorForJoystick => false;

        protected static readonly List<GUIGenericWindow> activeWindows = new List<GUIGenericWindow>();

        public bool FullyVisible { get; private set; }

        public static bool AnyWindowActive => activeWindows.Exists(window => window != null);

        public event Action WindowOpened;

        public static void CheckCursor(bool hideForJoystick)
        {
            Cursor.visible = !(hideForJoystick && Game.Input.JoystickControl);
        }

        public static void HideCursor()
        {
            Cursor.visible = false;
        }

        public virtual void OpenWindow()
        {
            if (!CanBeShown)
            {
                return;
            }

            gameObject.SetActive(true);
            FullyVisible = true;
            activeWindows.Add(this);
        }

        public virtual void CloseWindow()
        {
            FullyVisible = false;
            activeWindows.Remove(this);
            gameObject.SetActive(false);
        }

        public virtual void HideWindow()
        {
            CloseWindow();
        }

        protected void OnWindowOpened()
        {
            FullyVisible = true;
            WindowOpened?.Invoke();
        }

        protected void OnWindowClosed()
        {
            FullyVisible = false;
        }

        protected virtual void OnDestroy()
        {
            activeWindows.Remove(this);
        }
    }
}
