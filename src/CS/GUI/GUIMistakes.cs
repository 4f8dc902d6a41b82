/*
 * The mistakes shown for a dish; UnhealthyProductID stands for something in the dish that is not
 * food.
 */
namespace CS.GUI
{
    public static class GUIMistakes
    {
        public const int UnhealthyProductID = -1;
    }
}
