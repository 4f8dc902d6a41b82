/*
 * The kitchen's timer: minutes and seconds that the player sets in the timer window, opened by
 * clicking it. It goes from 0:00 to 99:59.
 */
using UnityEngine;

public class KitchenTimer : Clickable
{
    private const int MaxTotalSeconds = 99 * 60 + 59;

    private int totalSeconds;

    public int Minutes => totalSeconds / 60;

    public int Seconds => totalSeconds % 60;

    public override void OnLeftClick()
    {
        Game.UIFacade.ShowTimer(this);
    }

    public void AddMinutes() => Change(60);

    public void SubtractMinutes() => Change(-60);

    public void AddSeconds() => Change(1);

    public void SubtractSeconds() => Change(-1);

    private void Change(int seconds)
    {
        totalSeconds = Mathf.Clamp(totalSeconds + seconds, 0, MaxTotalSeconds);
    }
}
