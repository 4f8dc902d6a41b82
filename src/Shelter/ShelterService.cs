/*
 * The service of the shelter kitchen modes.
 */
namespace Shelter
{
    public class ShelterService : GameService
    {
        private readonly DayFlowManager dayFlow = new DayFlowManager();
        private readonly TimeManager time = new TimeManager();

        public Tutorial Tutorial { get; } = new Tutorial();
        public TradeService Trade { get; } = new TradeService();
        public LoreService Lore { get; } = new LoreService();
        public FactionsService FactionsService { get; } = new FactionsService();
        public FarmService Farm { get; } = new FarmService();
        public EnvironmentScene.EnvironmentSceneService EnvironmentSceneService { get; } = new EnvironmentScene.EnvironmentSceneService();

        public override DayFlowManager DayFlow => dayFlow;

        public override TimeManager Time => time;
    }
}
