/*
 * The service of the pizza kitchen modes.
 */
namespace Pizza
{
    public class PizzaService : GameService
    {
        private readonly DayFlowManager dayFlow = new DayFlowManager();
        private readonly TimeManager time = new TimeManager();

        public PizzaRecipesManager RecipesManager { get; } = new PizzaRecipesManager();

        public override DayFlowManager DayFlow => dayFlow;

        public override TimeManager Time => time;
    }
}
