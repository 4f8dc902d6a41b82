/*
 * The service of the baking kitchen modes. Its clock is saved, so a continued bakery day starts.
 */
namespace Baking
{
    public class BakingService : GameService
    {
        private readonly DayFlowManager dayFlow = new DayFlowManager();
        /// <summary>
        /// Time returns this one instance for the service's lifetime, and it is the same object
        /// registered with the save manager and later removed.
        /// </summary>
        private readonly DateTimeTimeManager time = new DateTimeTimeManager();

        public BakingData Data { get; } = new BakingData();

        /// <summary>
        /// These baking stats are kept apart from the global PlayerStats, though SellCake still
        /// credits cash through PlayerStats.Me.
        /// </summary>
        public BakingPlayerStats PlayerStats { get; } = new BakingPlayerStats();

        public BakingCakeEvents CakeEvents { get; } = new BakingCakeEvents();

        public BakingOthersEvents OthersEvents { get; } = new BakingOthersEvents();

        public BakingDayHashtags DayHashtags { get; } = new BakingDayHashtags();

        public SmartphoneEvents SmartphoneEvents { get; } = new SmartphoneEvents();

        public override DayFlowManager DayFlow => dayFlow;

        public override TimeManager Time => time;

        protected override void OnInitialize()
        {
            Game.SaveLoadManager.RegisterToSave(time);
        }

        protected override void OnDeinitialize()
        {
            // This undoes the registration made in OnInitialize, so the two calls must stay
            // paired.
            Game.SaveLoadManager.UnregisterFromSave(time);
        }
    }
}
