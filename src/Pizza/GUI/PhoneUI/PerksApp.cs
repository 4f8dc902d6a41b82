/*
 * Perks app shell that, under gamepad control, has its current view refresh its gamepad hints
 * every frame with both flags off.
 */
using Baking.GUI.PhoneUI;
using UnityEngine;

namespace Pizza.GUI.PhoneUI
{
    [AddComponentMenu("UI Pizza Perks App")]
    public class PerksApp : MobileApp
    {
        protected override void Update()
        {
            base.Update();

            if (Game.Input.JoystickControl)
            {
                CurrentView?.ShowHintsForGamepad(false, false);
            }
        }
    }
}
