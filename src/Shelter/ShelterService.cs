/*
 * The service of the shelter kitchen modes: its trade, parcels and weapons, and its day flow.
 * Each shelter game starts with parcels and weapons of its own, and its clock is saved, so a
 * continued shelter day starts.
 */
namespace Shelter
{
    public class ShelterService : GameService
    {
        private readonly DayFlowManager dayFlow = new ShelterDayFlowManager();
        private readonly DateTimeTimeManager time = new DateTimeTimeManager();

        public Tutorial Tutorial { get; } = new Tutorial();
        public TradeService Trade { get; } = new TradeService();
        public Parcel.ParcelsManager Parcels { get; private set; } = new Parcel.ParcelsManager();
        public WeaponManager WeaponManager { get; private set; } = new WeaponManager();
        public LoreService Lore { get; } = new LoreService();
        public FactionsService FactionsService { get; } = new FactionsService();
        public FarmService Farm { get; } = new FarmService();
        public EnvironmentScene.EnvironmentSceneService EnvironmentSceneService { get; } = new EnvironmentScene.EnvironmentSceneService();

        public override DayFlowManager DayFlow => dayFlow;

        public override TimeManager Time => time;

        protected override void OnInitialize()
        {
            Parcels = new Parcel.ParcelsManager();
            WeaponManager = new WeaponManager();
            Game.SaveLoadManager.RegisterToSave(time);
        }

        protected override void OnDeinitialize()
        {
            Game.SaveLoadManager.UnregisterFromSave(time);
        }
    }
}
