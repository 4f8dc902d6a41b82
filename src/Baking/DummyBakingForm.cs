/*
 * A baking form with several slots, such as a cookie sheet.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Baking
{
    public class DummyBakingForm : DummyMovable, IBakingForm
    {
        /// <summary>
        /// Only the first slot without a cake, in list order, is checked. The result is false when
        /// every slot holds a cake, or when that slot's angle is invalid, even if a later empty
        /// slot would pass.
        /// </summary>
        public bool CanInteractWithFirstEmptyDoughSlot()
        {
            var slot = DoughSlots.FirstOrDefault(doughSlot => doughSlot.CurrentCake == null);
            return slot != null && slot.IsValidAngle();
        }

        [SerializeField]
        private List<BakingFormDoughSlot> doughSlots = new List<BakingFormDoughSlot>();

        public List<BakingFormDoughSlot> DoughSlots => doughSlots;

        /// <summary>
        /// The interface is handed the same list as the public property.
        /// </summary>
        IEnumerable<BakingFormDoughSlot> IBakingForm.DoughSlots => doughSlots;
    }
}
