/*
 * A product taken into the kitchen, known by its product ID, with its configured group. Its parts are announced to the
 * listeners when it starts, once the code that created it has subscribed. Hovering it shows it in the hover window.
 */
using System;
using UnityEngine;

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

    public override void OnHover(bool over, bool beforeClick, bool lookForRange = true)
    {
        base.OnHover(over, beforeClick, lookForRange);
        if (over)
        {
            CS.GUI.GUIKitchen.Me.hoverWindow.Show(this);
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
