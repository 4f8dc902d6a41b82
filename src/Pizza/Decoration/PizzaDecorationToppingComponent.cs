/*
 * The decoration input that strews a topping: one stroke puts the faked tool's predicted number
 * of pieces on the pizza.
 */
using UnityEngine;

namespace Pizza.Decoration
{
    public class PizzaDecorationToppingComponent : MonoBehaviour
    {
        [SerializeField] private FakedToppingDecorationTool fakedToppingDecorationTool = new FakedToppingDecorationTool();

        public FakedToppingDecorationTool FakedToppingDecorationTool => fakedToppingDecorationTool;

        public static bool IsPizzaDecorationToppingValidForSystemType(PizzaDecorationInputSystemType type)
        {
            return type == PizzaDecorationInputSystemType.Topping;
        }
    }
}
