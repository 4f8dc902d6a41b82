/*
 * The products put on a pizza, its sauce and how much of it they cover. GroupProductsByID groups
 * the products by product ID.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Pizza
{
    public class PizzaIngredientsComponent : MonoBehaviour
    {
        public List<IPizzaDecorationProduct> AttachedProducts { get; } = new List<IPizzaDecorationProduct>();

        public PizzaSauceStats PizzaSauceStats { get; set; }

        public IngredientsCoveringController IngredientsCoveringController { get; } = new IngredientsCoveringController();

        public Dictionary<int, List<IPizzaDecorationProduct>> GroupProductsByID()
        {
            return AttachedProducts.GroupBy(product => product.ProductID).ToDictionary(group => group.Key, group => group.ToList());
        }
    }
}
