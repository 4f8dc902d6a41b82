/*
 * The pizzeria's custom menu: whether it is switched on (until the player declines it), whether it has been introduced to the
 * player, and its items, all of which are saved.
 */
using System.Collections.Generic;

namespace Pizza
{
    /// <summary>
    /// SaveYourself captures the state into a PizzaCustomMenuServiceSave, and that pack's AfterLoad
    /// writes the enabled and introduced flags, plus the manager's picking-finished flag, menu and
    /// promoted product, back into the service. The two Set methods only assign the matching
    /// properties, which are also publicly settable.
    /// </summary>
    public class PizzaCustomMenuService : ISaveable
    {
        public bool SaveInDefaultSave => false;

        public int SavePriority => 0;

        public bool IsMenuEnabled { get; set; } = true;

        public bool WasAlreadyIntroduced { get; set; }

        /// <summary>
        /// Get-only, so the one manager lives as long as the service and loading fills it in place.
        /// </summary>
        public PizzaMenuItemsManager MenuItemsManager { get; } = new PizzaMenuItemsManager();

        public void SetIsMenuEnabled(bool enabled)
        {
            IsMenuEnabled = enabled;
        }

        public void SetWasAlreadyIntroduced(bool introduced)
        {
            WasAlreadyIntroduced = introduced;
        }

        public ISavePack SaveYourself()
        {
            return new PizzaCustomMenuServiceSave
            {
                isMenuEnabled = IsMenuEnabled,
                wasAlreadyIntroduced = WasAlreadyIntroduced,
                isPickingMenuFinished = MenuItemsManager.IsPickingMenuFinished,
                menu = MenuItemsManager.Menu,
                promotedProductID = MenuItemsManager.PromotedProductID
            };
        }

        public class PizzaCustomMenuServiceSave : ISavePack
        {
            public bool isMenuEnabled;
            public bool wasAlreadyIntroduced;
            public bool isPickingMenuFinished;
            public List<int> menu = new List<int>();
            public int promotedProductID = -1;

            /// <summary>
            /// Restores into the service reached through Game.CurrentPizzaGameService, not into the
            /// one that wrote the pack, so that service must exist before loading.
            /// </summary>
            public void AfterLoad()
            {
                PizzaCustomMenuService service = Game.CurrentPizzaGameService.CustomMenuService;
                service.IsMenuEnabled = isMenuEnabled;
                service.WasAlreadyIntroduced = wasAlreadyIntroduced;
                service.MenuItemsManager.SetIsPickingMenuFinished(isPickingMenuFinished);
                service.MenuItemsManager.SetMenu(menu);
                service.MenuItemsManager.PromotedProductID = promotedProductID;
            }
        }
    }
}
