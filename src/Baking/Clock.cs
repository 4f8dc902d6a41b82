/*
 * The bakery clock: the day may be skipped while CanSkip.
 */
namespace Baking
{
    public class Clock : Clickable
    {
        public bool canSkip;

        public bool CanSkip()
        {
            return canSkip;
        }
    }
}
