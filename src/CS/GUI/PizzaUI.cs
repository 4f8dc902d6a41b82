/*
 * The pizza kitchen's interface, on the pizza service's kitchen objects: the window that asks
 * before the day is skipped.
 */
using LanleTix;

namespace CS.GUI
{
    public class PizzaUI : TemporalSingleton<PizzaUI>
    {
        public SkipDayWindow SkipDay;
    }
}
