/*
 * The base of the game's windows: opening shows the window, closing hides it. FullyVisible is true
 * while it is open, and the open windows are listed. CheckCursor hides the cursor under joystick
 * control when the window wants it so.
 */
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

        public static void CheckCursor(bool hideForJoystick)
        {
            Cursor.visible = !(hideForJoystick && Game.Input.JoystickControl);
        }

        public virtual void OpenWindow()
        {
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

        protected virtual void OnDestroy()
        {
            activeWindows.Remove(this);
        }
    }
}
