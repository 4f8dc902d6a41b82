/*
 * A product put on a pizza: its product ID, its weight in grams and where it lies.
 */
using UnityEngine;

namespace Pizza
{
    public interface IPizzaDecorationProduct
    {
        int ProductID { get; }

        float GramsQuantity { get; }

        Transform transform { get; }
    }
}
