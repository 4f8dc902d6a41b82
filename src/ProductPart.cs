/*
 * A piece of a product in the kitchen, with its state.
 */
using UnityEngine;

public class ProductPart : Movable
{
    public ProductPartStats stats = new ProductPartStats();

    public int ID => GetInstanceID();

    public float Quantity => stats.quantity;
}
