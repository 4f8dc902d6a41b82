/*
 * A baking form with one slot that is also a container, such as a cake tin.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Baking
{
    public class ContainerBakingForm : Container, IBakingForm
    {
        [SerializeField]
        private BakingFormDoughSlot doughSlot;

        public BakingFormDoughSlot DoughSlot => doughSlot;

        public IEnumerable<BakingFormDoughSlot> DoughSlots => new[] { doughSlot };
    }
}
