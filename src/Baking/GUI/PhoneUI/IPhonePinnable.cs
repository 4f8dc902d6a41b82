/*
 * Something the player can pin to the phone's top bar, such as a recipe or an order.
 */
namespace Baking.GUI.PhoneUI
{
    public interface IPhonePinnable
    {
        int ID { get; }
    }
}
