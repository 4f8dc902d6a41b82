/*
 * A product taken into the kitchen, known by its product ID, with its configured group. Its parts are announced to the
 * listeners when it starts, once the code that created it has subscribed. Clicked with a spice in
 * hand, its part takes the spice's flavour, a hundred for each gram.
 */
using System;
using UnityEngine;
using WIUtils;

public class Product : Clickable
{
    public int containerId = -1;

    public float ProductHeight => GetComponent<Collider>() != null ? GetComponent<Collider>().bounds.size.y : 0f;

    public ProductPart Template;

    public bool CanBeSpearOnSkewer(Movable skewer)
    {
        return skewer is GrillSkewer grillSkewer ? grillSkewer.CanBeAttach(null, group.type) : skewer is Skewer;
    }

    public int id;

    public int ID => id;

    public ProductGroup group => Game.Configurations.Common.Products.GetProductByID(id);

    public event Action<ProductPart> ProductPartSpawned;

    public override void OnLeftClick()
    {
        ProductPart spice = Player.Me.ActivePart;
        ProductPart part = GetComponent<ProductPart>();
        if (spice != null && part != null && spice != part && spice.stats.type.Is(ProductType.Spice))
        {
            part.stats.takenFlavours[spice.ID] = (part.stats.takenFlavours.TryGetValue(spice.ID, out float taken) ? taken : 0f) + spice.Quantity * 100f;
        }
    }

    public override void Start()
    {
        base.Start();

        foreach (ProductPart part in GetComponentsInChildren<ProductPart>())
        {
            ProductPartSpawned?.Invoke(part);
        }
    }
}
