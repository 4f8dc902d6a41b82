/*
 * Each frame while a gamepad is in control, tells the current view to show its gamepad hints with
 * both flags off.
 */
using Baking.GUI.PhoneUI;

namespace Pizza.GUI.PhoneUI
{
    public class PizzaQuestsApp : MobileApp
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
