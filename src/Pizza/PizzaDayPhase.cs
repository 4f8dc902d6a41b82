/*
 * The phases of a pizza workday: taking orders, finishing the open ones, then free time.
 */
namespace Pizza
{
    public enum PizzaDayPhase
    {
        PizzaTime,
        PizzaOverTime,
        FreeTime
    }
}
