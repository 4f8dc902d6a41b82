/*
 * The stand of the pizza oven, registered with the kitchen's objects, with the oven's flow under it:
 * clicked with a pizza in hand it puts the pizza on a free spot of the oven, with empty hands it
 * takes a pizza out.
 */
using System.Linq;

namespace Pizza
{
    public class PizzaOvenStand : Clickable
    {
        public PizzaOvenFlowManager PizzaOvenFlowManager => GetComponentInChildren<PizzaOvenFlowManager>();

        public override void Awake()
        {
            Game.KitchenServices?.ObjectContainer?.RegisterObject(this);
        }

        private void OnDestroy()
        {
            Game.KitchenServices?.ObjectContainer?.UnRegisterObject(this);
        }

        public override void OnLeftClick()
        {
            PizzaOvenFlowManager flow = PizzaOvenFlowManager;

            if (Player.Me.ActiveMovable is PizzaBase && flow.AnyFreeSpot)
            {
                ActionsManager.Me.Drop(flow.spots.First(spot => spot.spawn == null));
            }
            else if (Player.Me.ActiveMovable == null && flow.AnyPizzaInOven)
            {
                ActionsManager.Me.Pick(flow.spots.First(spot => spot.spawn != null).spawn);
            }
        }
    }
}
