/*
 * The base of the game's windows: opening shows the window, closing hides it. FullyVisible is true
 * while it is open.
 */
using UnityEngine;

namespace CS.GUI
{
    public class GUIGenericWindow : MonoBehaviour
    {
        protected virtual bool CanBeShown => true;

        protected virtual bool ShouldHideCursorForJoystick => false;

        public bool FullyVisible { get; private set; }

        public virtual void OpenWindow()
        {
            gameObject.SetActive(true);
            FullyVisible = true;
        }

        public virtual void CloseWindow()
        {
            FullyVisible = false;
            gameObject.SetActive(false);
        }

        protected virtual void OnDestroy()
        {
        }
    }
}
