/*
 * The baking recipes app of the phone.
 */
namespace Baking.GUI.PhoneUI.Bakedex
{
    public class Bakedex : MobileApp
    {
    }
}
