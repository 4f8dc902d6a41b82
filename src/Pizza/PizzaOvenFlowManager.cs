/*
 * What goes on in the pizza oven, with the component that burns what is put in it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Pizza
{
    public class PizzaOvenFlowManager : MonoBehaviour
    {
        public List<SpawnPoint> spots = new List<SpawnPoint>();

        public bool AnyFreeSpot => spots.Any(spot => spot.spawn == null);

        public bool AnyPizzaInOven => spots.Any(spot => spot.spawn != null);

        public bool InteractionBlockedDueToTrash { get; set; }

        public IncinerationComponent IncinerationComponent => GetComponent<IncinerationComponent>();
    }
}
