/*
 * The stand of the pizza oven, registered with the kitchen's objects, with the oven's flow under it.
 */
using UnityEngine;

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
    }
}
