/*
 * The rolling pin: it can roll while a dough lies on the decoration stand's pizza spot, and clicked
 * then it rolls the dough out into a raw pizza there.
 */

namespace Pizza
{
    public class RollingPinClickableComponent : Clickable
    {
        private static SpawnPoint Spot => Decoration.PizzaDecorationStand.GetFlowManager()?.PizzaSpot;

        public bool CanEnterDecoration => Spot?.spawn is PizzaDough;

        public override void OnLeftClick()
        {
            SpawnPoint spot = Spot;

            if (spot?.spawn is PizzaDough dough)
            {
                PizzaBase pizza = new PizzaGenerator(Game.Configurations.Pizza.PizzaGenerator).GenerateRawPizza(dough);
                spot.UnregisterMovable(dough);
                Destroy(dough.gameObject);
                spot.RegisterMovable(pizza, false, false);
            }
        }
    }
}
