/*
 * A product's base stats as configured: its product and the quantity of one part.
 */
using System;
using UnityEngine;

[Serializable]
public class ProductStats
{
    public int productID;
    public float quantity;
    public Color color;

    public ProductPartStats CloneToPartStats(int id, ProductType type, float partQuantity)
    {
        return new ProductPartStats { productID = id, type = type, quantity = partQuantity };
    }
}
