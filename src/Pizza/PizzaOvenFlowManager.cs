/*
 * What goes on in the pizza oven, with the component that burns what is put in it.
 */
using UnityEngine;

namespace Pizza
{
    public class PizzaOvenFlowManager : MonoBehaviour
    {
        public IncinerationComponent IncinerationComponent => GetComponent<IncinerationComponent>();
    }
}
