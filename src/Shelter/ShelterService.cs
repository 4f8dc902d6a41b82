/*
 * The service of the shelter kitchen modes: its trade, parcels and weapons, and its day flow.
 */
namespace Shelter
{
    public class ShelterService : GameService
    {
        private readonly DayFlowManager dayFlow = new ShelterDayFlowManager();
        private readonly TimeManager time = new TimeManager();

        public Tutorial Tutorial { get; } = new Tutorial();
        public TradeService Trade { get; } = new TradeService();
        public Parcel.ParcelsManager Parcels { get; } = new Parcel.ParcelsManager();
        public WeaponManager WeaponManager { get; } = new WeaponManager();
        public LoreService Lore { get; } = new LoreService();
        public FactionsService FactionsService { get; } = new FactionsService();
        public FarmService Farm { get; } = new FarmService();
        public EnvironmentScene.EnvironmentSceneService EnvironmentSceneService { get; } = new EnvironmentScene.EnvironmentSceneService();

        public override DayFlowManager DayFlow => dayFlow;

        public override TimeManager Time => time;
    }
}
