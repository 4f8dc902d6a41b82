/*
 * The base of the hover panels that describe the hovered object: shown while its object is active,
 * hidden once nothing is hovered, and a toggle of its extra content on the pick-mode action (the
 * left shoulder button under joystick control).
 */
using System;
using UnityEngine;

namespace CS.GUI
{
    public class GUIObjectHover : MonoBehaviour
    {
        public bool IsShown => gameObject.activeSelf;

        public virtual bool ShouldForceVisible => false;

        protected virtual void Update()
        {
            if (Game.KitchenServices.KitchenInput?.CurrentHovered == null)
            {
                Hide();
            }
        }

        public virtual void Hide()
        {
            gameObject.SetActive(false);
        }

        protected void HandleHoverContentInput(Action toggle)
        {
            InputButton button = Game.Input.JoystickControl ? Game.Input.LeftShoulderButton : Game.Input.ChangePickMode;
            if (button.GetButtonDown())
            {
                toggle();
            }
        }
    }
}
