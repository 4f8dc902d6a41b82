/*
 * The shelter's day flow: preparing a day counts it, and a started day also moves the
 * fast-delivery parcels on.
 */
namespace Shelter
{
    public class ShelterDayFlowManager : DayFlowManager
    {
        public override void PrepareDay()
        {
            PlayerStats.Me.DayNum++;
            base.PrepareDay();
        }

        public override void StartDay()
        {
            base.StartDay();
            Game.CurrentShelterGameService.Parcels.HandleDayStarted();
        }
    }
}
