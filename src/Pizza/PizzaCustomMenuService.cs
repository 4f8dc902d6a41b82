/*
 * The pizzeria's custom menu: whether it is switched on (until the player declines it), whether it has been introduced to the
 * player, and its items.
 */
namespace Pizza
{
    public class PizzaCustomMenuService
    {
        public bool IsMenuEnabled { get; set; } = true;

        public bool WasAlreadyIntroduced { get; set; }

        public PizzaMenuItemsManager MenuItemsManager { get; } = new PizzaMenuItemsManager();

        public void SetIsMenuEnabled(bool enabled)
        {
            IsMenuEnabled = enabled;
        }

        public void SetWasAlreadyIntroduced(bool introduced)
        {
            WasAlreadyIntroduced = introduced;
        }
    }
}
