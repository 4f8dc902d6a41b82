/*
 * A kitchen timer.
 */
namespace CS.Timer
{
    public class TimerComponent : Clickable
    {
    }
}
