/*
 * The window shown for a served dish, where the player can ask for a refund.
 */
using System;

namespace CS.GUI
{
    public class GUIFinalWindow : GUIGenericWindow
    {
        public event Action OnRefund;

        public void Refund()
        {
            OnRefund?.Invoke();
        }
    }
}
