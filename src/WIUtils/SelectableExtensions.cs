/*
 * Navigation helpers: selectables linked in their order, each going up to the one before and down
 * to the one after.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

namespace WIUtils
{
    public static class SelectableExtensions
    {
        public static void SetAutoNavigation(this IEnumerable<Selectable> selectables)
        {
            Selectable[] items = selectables.ToArray();
            for (int i = 0; i < items.Length; i++)
            {
                items[i].navigation = new Navigation
                {
                    mode = Navigation.Mode.Explicit,
                    selectOnUp = i > 0 ? items[i - 1] : null,
                    selectOnDown = i < items.Length - 1 ? items[i + 1] : null
                };
            }
        }
    }
}
