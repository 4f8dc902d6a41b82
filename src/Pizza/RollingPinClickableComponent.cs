/*
 * The rolling pin: clicked while a dough lies on the decoration stand's pizza spot, it rolls the
 * dough out into a raw pizza there.
 */
using UnityEngine;

namespace Pizza
{
    public class RollingPinClickableComponent : Clickable
    {
        public bool CanEnterDecoration { get; set; }

        public override void OnLeftClick()
        {
            SpawnPoint spot = Decoration.PizzaDecorationStand.GetFlowManager()?.PizzaSpot;

            if (spot != null && spot.spawn is PizzaDough dough)
            {
                PizzaBase pizza = new PizzaGenerator(Game.Configurations.Pizza.PizzaGenerator).GenerateRawPizza(dough);
                spot.UnregisterMovable(dough);
                Destroy(dough.gameObject);
                spot.RegisterMovable(pizza, false, false);
            }
        }
    }
}
