/*
 * A configured product: its ID, kind, base stats, icon, radioactivity and the products unlocked
 * together with it. A missing group counts as false.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ProductGroup
{
    public float Cost;

    public int id;
    public ProductType type;
    public ProductStats stats = new ProductStats();
    public Sprite icon;
    public int radioactivity;

    public static implicit operator bool(ProductGroup group)
    {
        return group != null;
    }
    public List<int> connectedProducts = new List<int>();
}
