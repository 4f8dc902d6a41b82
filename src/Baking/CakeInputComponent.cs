/*
 * The player's input on a cake: clicked with empty hands, the cake is picked up; clicked with
 * something in hand while it is in a form, the click goes to the form's slot, such as to pour
 * more dough. Hover is left to the cake.
 */
namespace Baking
{
    public class CakeInputComponent : CakeComponent
    {
        public void OnLeftClick()
        {
            if (!OwnerCake.InteractionEnabled)
            {
                return;
            }
            if (Player.Me.ActiveMovable == null)
            {
                ActionsManager.Me.Pick(OwnerCake);
            }
            else if (OwnerCake.IsInForm)
            {
                OwnerCake.Slot.OnLeftClick();
            }
        }

        /// <summary>
        /// True when the hover was handled here.
        /// </summary>
        public bool OnHover(bool over, bool beforeClick, bool lookForRange)
        {
            return false;
        }
    }
}
