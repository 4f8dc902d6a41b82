/*
 * The products put on a pizza.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Pizza
{
    public class PizzaIngredientsComponent : MonoBehaviour
    {
        public List<IPizzaDecorationProduct> AttachedProducts { get; } = new List<IPizzaDecorationProduct>();
    }
}
