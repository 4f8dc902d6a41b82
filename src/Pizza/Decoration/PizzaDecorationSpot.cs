/*
 * A spot of the decoration table where a dough or pizza lies. While decoration runs, clicking the
 * pizza on it with empty hands puts a piece of the decorated product where it was clicked.
 */
namespace Pizza.Decoration
{
    public class PizzaDecorationSpot : SpawnPoint
    {
        public override void OnLeftClick()
        {
            PizzaDecorationFlowManager flow = GetComponentInParent<PizzaDecorationStand>()?.FlowManager;

            if (flow?.CurrentInputProvider != null && spawn is PizzaBase pizza && Player.Me.ActiveMovable == null)
            {
                flow.PlaceProduct(pizza, Game.KitchenServices.KitchenInput.hoveredHitPoint);
            }
            else
            {
                base.OnLeftClick();
            }
        }
    }
}
