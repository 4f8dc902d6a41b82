/*
 * The service of the baking kitchen modes.
 */
namespace Baking
{
    public class BakingService : GameService
    {
        private readonly DayFlowManager dayFlow = new DayFlowManager();
        private readonly TimeManager time = new TimeManager();

        public BakingData Data { get; } = new BakingData();

        public BakingPlayerStats PlayerStats { get; } = new BakingPlayerStats();

        public SmartphoneEvents SmartphoneEvents { get; } = new SmartphoneEvents();

        public override DayFlowManager DayFlow => dayFlow;

        public override TimeManager Time => time;
    }
}
