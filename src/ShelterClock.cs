/*
 * The shelter's clock: clicked, it ends the day when that is allowed, while a day runs, and the
 * next day starts.
 */
public class ShelterClock : Clickable
{
    public bool CanEndDay => Game.CurrentShelterGameService != null && Game.CurrentShelterGameService.DayFlow.IsDayStarted;

    public override void OnLeftClick()
    {
        base.OnLeftClick();
        if (CanEndDay)
        {
            DayFlowManager dayFlow = Game.CurrentShelterGameService.DayFlow;
            dayFlow.EndDay();
            dayFlow.PrepareDay();
            dayFlow.StartDay();
        }
    }
}
