/*
 * What goes on in the pizza oven, with the component that burns what is put in it: the pizzas on
 * its spots bake while the oven's fire burns.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Pizza
{
    public class PizzaOvenFlowManager : MonoBehaviour
    {
        public List<SpawnPoint> spots = new List<SpawnPoint>();

        [SerializeField] private float bakeLevelPerSecond = 0.05f;

        public bool AnyFreeSpot => spots.Any(spot => spot.spawn == null);

        public bool AnyPizzaInOven => spots.Any(spot => spot.spawn != null);

        public bool InteractionBlockedDueToTrash { get; set; }

        public IncinerationComponent IncinerationComponent => GetComponent<IncinerationComponent>();

        private void Update()
        {
            PizzaOven oven = GetComponentInParent<PizzaOven>();

            if (oven == null || oven.CurrentFuel <= 0f)
            {
                return;
            }

            foreach (SpawnPoint spot in spots)
            {
                if (spot.spawn is PizzaBase pizza)
                {
                    pizza.BakeLevel += bakeLevelPerSecond * Time.deltaTime;
                }
            }
        }
    }
}
