/*
 * The phone's view of the summary of an archived order: its result sets show the order's score
 * cells in turn, with the pop-up that explains a hovered result.
 */
using Baking.GUI.PhoneUI;
using UnityEngine;

namespace Pizza.GUI.PhoneUI
{
    public class ArchivedOrderSummaryView : MobileAppView
    {
        [SerializeField] private HoverPopup hoverPopup;
        [SerializeField] private PizzaOrderResultSet[] resultSets;

        public HoverPopup HoverPopup => hoverPopup;

        public void SetData(OrderSummaryData summary)
        {
            for (int i = 0; i < resultSets.Length && i < summary.Score.Count; i++)
            {
                resultSets[i].SetData(new PizzaOrderResultSet.ResultSetUIData(summary.Score[i]).Results);
            }
        }
    }
}
