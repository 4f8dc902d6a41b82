/*
 * The data of one row of a caravan trade list: its name, quantity and action, and an event that
 * tells the row to redraw.
 */
using System;

namespace Shelter.GUI.CaravanTrade
{
    public class GUICaravanTradeListElementData
    {
        public event Action Updated;

        public virtual string Name => string.Empty;

        public int Quantity { get; set; }

        public virtual void PerformAction()
        {
        }

        public void TriggerUpdate()
        {
            Updated?.Invoke();
        }
    }
}
