/*
 * The deep fryer basket: raw dough goes into its empty slots while its cover is open.
 */
using System.Collections.Generic;
using System.Linq;

namespace Baking
{
    public class BakingDeepFryerBasket : Clickable
    {
        public List<BakingFormDoughSlot> slots = new List<BakingFormDoughSlot>();

        public bool IsCoverOpened { get; set; }

        public bool IsValidForDoughInsertion { get; set; }

        public BakingFormDoughSlot GetEmptyFillAvailableDoughSlot()
        {
            return slots.FirstOrDefault(slot => slot.CurrentCake == null);
        }
    }
}
