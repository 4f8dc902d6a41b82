/*
 * Shows a delivered order.
 */
namespace Pizza.GUI.PhoneUI
{
    public class ArchivedOrderElement : OrderElementBase
    {
    }
}
