/*
 * The window in which a finished pizza is handed over for an order.
 */
using CS.GUI;

namespace Pizza.GUI
{
    public class PizzaCheckoutWindow : GUIGenericWindow
    {
    }
}
