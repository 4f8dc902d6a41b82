/*
 * A baking form with several slots, such as a cookie sheet.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Baking
{
    public class DummyBakingForm : DummyMovable, IBakingForm
    {
        [SerializeField]
        private List<BakingFormDoughSlot> doughSlots = new List<BakingFormDoughSlot>();

        public List<BakingFormDoughSlot> DoughSlots => doughSlots;

        IEnumerable<BakingFormDoughSlot> IBakingForm.DoughSlots => doughSlots;
    }
}
