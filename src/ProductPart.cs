/*
 * A piece of a product in the kitchen, known by its product ID, with its state: its mass and its
 * heat, the sum of its thermal processing averaged over its areas on a scale where 100 is done.
 * Hovering it shows it in the hover window; clicked with a spice in hand, it takes the spice's
 * flavour, a hundred for each gram.
 * Put on a pizza, it is one of its decoration products.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ProductPart : Movable, Pizza.IPizzaDecorationProduct
{
    /// <summary>
    /// The container the part lies in, or null.
    /// </summary>
    public new Container Owner => OwnerSpawnPoint != null ? OwnerSpawnPoint.GetComponentInParent<Container>() : null;

    public float hotHeat = 60f;

    public TemperatureRange TemperatureRange => TemperatureRangeOf(stats);

    public ProductPartStats stats = new ProductPartStats();

    /// <summary>
    /// The stats of the products on this piece without a part of their own, such as a sauce.
    /// </summary>
    public List<ProductPartStats> virtualProductPartStats = new List<ProductPartStats>();

    public int ID => stats.productID;

    public float Quantity => stats.quantity;

    public int ProductID => ID;

    public float GramsQuantity => Quantity;

    /// <summary>
    /// The skewer the piece is on, or null.
    /// </summary>
    public Skewer OwnerSkewer { get; set; }

    public JointCorrections JointCorrection => GetComponent<JointCorrections>();

    public float GetMass()
    {
        return stats.Mass;
    }

    public float GetSummarizedHeat()
    {
        return SummarizedHeat(stats);
    }

    /// <summary>
    /// How hot this piece would be in the given state, such as the state a recipe's steps leave it in.
    /// </summary>
    public TemperatureRange TemperatureRangeOf(ProductPartStats partStats)
    {
        float heat = SummarizedHeat(partStats);
        return heat >= hotHeat ? TemperatureRange.Hot : heat > 0f ? TemperatureRange.Warm : TemperatureRange.Cold;
    }

    private static float SummarizedHeat(ProductPartStats partStats)
    {
        return partStats.thermalGoodness.Areas.Select(area => area.Points.Values.Sum()).DefaultIfEmpty().Average() * 100f;
    }

    public override void OnHover(bool over, bool beforeClick, bool lookForRange = true)
    {
        base.OnHover(over, beforeClick, lookForRange);
        if (over)
        {
            CS.GUI.GUIKitchen.Me.hoverWindow.Show(this);
        }
    }

    public override void OnLeftClick()
    {
        ProductPart spice = Player.Me.ActivePart;
        if (spice != null && spice != this && spice.stats.type.Is(ProductType.Spice))
        {
            stats.takenFlavours[spice.ID] = (stats.takenFlavours.TryGetValue(spice.ID, out float taken) ? taken : 0f) + spice.Quantity * 100f;
            return;
        }
        base.OnLeftClick();
    }

    /// <summary>
    /// The piece's height when turned by the rotation, from its box collider; 0 without one.
    /// </summary>
    public float GetProductPartYbounds(Quaternion rotation)
    {
        BoxCollider box = GetComponent<BoxCollider>();

        if (box == null)
        {
            return 0f;
        }

        Vector3 size = Vector3.Scale(box.size, transform.lossyScale) * 0.5f;
        float height = 0f;

        for (int i = 0; i < 8; i++)
        {
            Vector3 corner = new Vector3((i & 1) == 0 ? -size.x : size.x, (i & 2) == 0 ? -size.y : size.y, (i & 4) == 0 ? -size.z : size.z);
            height = Mathf.Max(height, (rotation * corner).y);
        }

        return height * 2f;
    }
}
