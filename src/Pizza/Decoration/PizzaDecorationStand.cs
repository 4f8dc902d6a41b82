/*
 * The stand where pizzas are decorated: trays placed in its spawn points feed its decoration
 * flow. standEnterLocID labels the input that enters decoration. Clicking it locks the player into
 * it, and clicking it again leaves it and ends the decoration.
 */
namespace Pizza.Decoration
{
    public class PizzaDecorationStand : Stand
    {
        public const string standEnterLocID = "pizza_decoration_enter";

        public PizzaDecorationFlowManager FlowManager => GetComponentInChildren<PizzaDecorationFlowManager>();

        public override void OnLeftClick()
        {
            LockedStand = LockedStand == this ? null : this;

            if (LockedStand == null)
            {
                FlowManager.ExitDecoration();
            }
        }

        public static PizzaDecorationFlowManager GetFlowManager()
        {
            return Game.KitchenServices?.ObjectContainer?.GetObject<PizzaDecorationFlowManager>();
        }
    }
}
