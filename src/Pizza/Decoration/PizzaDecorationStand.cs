/*
 * The stand where pizzas are decorated: trays placed in its spawn points feed its decoration
 * flow. standEnterLocID labels the input that enters decoration.
 */
namespace Pizza.Decoration
{
    public class PizzaDecorationStand : Stand
    {
        public const string standEnterLocID = "pizza_decoration_enter";

        public PizzaDecorationFlowManager FlowManager => GetComponentInChildren<PizzaDecorationFlowManager>();

        public static PizzaDecorationFlowManager GetFlowManager()
        {
            return Game.KitchenServices?.ObjectContainer?.GetObject<PizzaDecorationFlowManager>();
        }
    }
}
