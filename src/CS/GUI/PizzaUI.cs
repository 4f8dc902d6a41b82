/*
 * The pizza kitchen's interface, on the pizza service's kitchen objects: the window that asks
 * before the day is skipped, and the custom menu window, which opens with the saved menu picked and
 * is waited on until it closes.
 */
using System.Collections;
using LanleTix;
using Pizza;
using UnityEngine;

namespace CS.GUI
{
    public class PizzaUI : TemporalSingleton<PizzaUI>
    {
        public SkipDayWindow SkipDay;

        public GUIPizzaCustomMenu CustomMenu;

        public IEnumerator ShowCustomMenu(PizzaMenuItemsManager menuItems)
        {
            bool closed = false;
            CustomMenu.LoadRecipes(menuItems.Menu);
            CustomMenu.OpenWindow(() => closed = true);
            yield return new WaitUntil(() => closed);
        }
    }
}
