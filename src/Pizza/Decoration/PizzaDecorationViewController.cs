/*
 * The view of decoration: it holds one input system per way of putting products on the pizza.
 */
using UnityEngine;

namespace Pizza.Decoration
{
    public class PizzaDecorationViewController : MonoBehaviour
    {
        public T GetInputSystem<T>() where T : Component
        {
            return GetComponentInChildren<T>();
        }
    }
}
