/*
 * The service of the pizza kitchen modes. When a pizza kitchen starts it creates its day flow,
 * time, orders, quests, orders summary, player stats, custom menu and achievements, registers what
 * is saved (the time, known recipes, quests, player stats and custom menu here) and joins the
 * achievements, daily stats, quest progress and quest rewards to the events they follow; leaving
 * the kitchen undoes that.
 */
namespace Pizza
{
    public class PizzaService : GameService
    {
        public PizzaRecipesManager RecipesManager { get; } = new PizzaRecipesManager();

        public PizzaDayFlowManager PizzaDayFlow { get; private set; }

        public PizzaTimeManager PizzaTime { get; private set; }

        public OrdersManager OrdersManager { get; private set; }

        public QuestsManager QuestsManager { get; private set; }

        public OrdersSummaryManager OrdersSummaryManager { get; private set; }

        public PizzaPlayerStats PlayerStats { get; private set; }

        public PizzaCustomMenuService CustomMenuService { get; private set; }

        public PizzaAchievementsManager Achievements { get; private set; }

        public override DayFlowManager DayFlow => PizzaDayFlow;

        public override TimeManager Time => PizzaTime;

        protected override void OnInitialize()
        {
            PizzaDayFlow = new PizzaDayFlowManager();
            PizzaTime = new PizzaTimeManager();
            OrdersManager = new OrdersManager();
            QuestsManager = new QuestsManager();
            OrdersSummaryManager = new OrdersSummaryManager();
            PlayerStats = new PizzaPlayerStats();
            CustomMenuService = new PizzaCustomMenuService();
            Achievements = new PizzaAchievementsManager();

            Game.SaveLoadManager.RegisterToSave(PizzaTime);
            RecipesManager.UnlockedRecipes.Clear();
            Game.SaveLoadManager.RegisterToSave(RecipesManager);
            Game.SaveLoadManager.RegisterToSave(QuestsManager);
            Game.SaveLoadManager.RegisterToSave(PlayerStats);
            Game.SaveLoadManager.RegisterToSave(CustomMenuService);
            OrdersSummaryManager.Initialize();
            OrdersSummaryManager.OnCollectOrder += PlayerStats.CountCollectedOrder;
            OrdersSummaryManager.OnCollectOrder += QuestsManager.CountCollectedOrder;
            QuestsManager.QuestCompleted += PlayerStats.CollectQuestReward;
            Achievements.Initialize(this);
        }

        protected override void OnDeinitialize()
        {
            Achievements.Deinitialize(this);
            QuestsManager.QuestCompleted -= PlayerStats.CollectQuestReward;
            OrdersSummaryManager.OnCollectOrder -= PlayerStats.CountCollectedOrder;
            OrdersSummaryManager.OnCollectOrder -= QuestsManager.CountCollectedOrder;
            OrdersSummaryManager.Deinitialize();
            Game.SaveLoadManager.UnregisterFromSave(PizzaTime);
            Game.SaveLoadManager.UnregisterFromSave(RecipesManager);
            Game.SaveLoadManager.UnregisterFromSave(QuestsManager);
            Game.SaveLoadManager.UnregisterFromSave(PlayerStats);
            Game.SaveLoadManager.UnregisterFromSave(CustomMenuService);
        }
    }
}
