/*
 * The phone's view of the summaries of archived orders.
 */
using UnityEngine;

namespace Pizza.GUI.PhoneUI
{
    public class ArchivedOrderSummaryView : MonoBehaviour
    {
    }
}
