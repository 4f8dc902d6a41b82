/*
 * The phone's view of the summaries of archived orders, with the pop-up that explains a hovered
 * result.
 */
using Baking.GUI.PhoneUI;
using UnityEngine;

namespace Pizza.GUI.PhoneUI
{
    public class ArchivedOrderSummaryView : MobileAppView
    {
        [SerializeField] private HoverPopup hoverPopup;

        public HoverPopup HoverPopup => hoverPopup;
    }
}
