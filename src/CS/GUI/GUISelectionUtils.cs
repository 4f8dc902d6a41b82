/*
 * Selection helpers of the windows: under joystick control an element is selected by default.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace CS.GUI
{
    public static class GUISelectionUtils
    {
        public static void TrySelectDefaultElementForJoystick(GameObject element)
        {
            if (element != null && Game.Input.JoystickControl)
            {
                EventSystem.current.SetSelectedGameObject(element);
            }
        }
    }
}
