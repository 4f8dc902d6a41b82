/*
 * The shelter's day flow: a started day also moves the fast-delivery parcels on.
 */
namespace Shelter
{
    public class ShelterDayFlowManager : DayFlowManager
    {
        public override void StartDay()
        {
            base.StartDay();
            Game.CurrentShelterGameService.Parcels.HandleDayStarted();
        }
    }
}
