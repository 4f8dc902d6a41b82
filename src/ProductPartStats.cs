/*
 * The state of one product part: its product, kind and quantity, its own flavour, the flavours it
 * has taken and how it was thermally processed. Equal states share a HashedID. PrepareFluid blends
 * liquids into one fluid.
 */
using System;
using System.Collections.Generic;
using System.Linq;

[Serializable]
public class ProductPartStats
{
    public int productID;
    public ProductType type;
    public float quantity;
    public string CustomNameID;
    public Flavour flavour = new Flavour();
    public Dictionary<int, float> takenFlavours = new Dictionary<int, float>();

    /// <summary>
    /// For a blended fluid, the quantity of each liquid product blended into it.
    /// </summary>
    public Dictionary<int, float> fluidIngredients = new Dictionary<int, float>();
    public ThermalGoodness thermalGoodness = new ThermalGoodness();

    public float Mass => quantity;

    public int HashedID
    {
        get
        {
            HashCode hash = new HashCode();
            hash.Add(productID);
            hash.Add(CustomNameID);
            hash.Add(flavour.FlavourValue);
            foreach (KeyValuePair<int, float> flavour in takenFlavours.OrderBy(f => f.Key))
            {
                hash.Add(flavour.Key);
                hash.Add(flavour.Value);
            }
            foreach (KeyValuePair<GoodnesType, float> point in thermalGoodness.Areas.SelectMany(area => area.Points.OrderBy(p => p.Key)))
            {
                hash.Add(point.Key);
                hash.Add(point.Value);
            }
            return hash.ToHashCode();
        }
    }

    public ProductPartStats Clone()
    {
        return new ProductPartStats
        {
            productID = productID,
            type = type,
            quantity = quantity,
            CustomNameID = CustomNameID,
            flavour = new Flavour { FlavourValue = flavour.FlavourValue },
            takenFlavours = new Dictionary<int, float>(takenFlavours),
            fluidIngredients = new Dictionary<int, float>(fluidIngredients),
            thermalGoodness = thermalGoodness.Clone()
        };
    }

    /// <summary>
    /// Blends the liquids into one fluid of the mixture product: the quantities add up and the
    /// flavours are summed. The preservation factor is the quantity-weighted thermal goodness of
    /// the liquids.
    /// </summary>
    public static ProductPartStats PrepareFluid(List<ProductPartStats> liquids, ProductStats mixtureStats, out float preservationFactor, GameLogicMode gameLogicMode)
    {
        ProductPartStats fluid = mixtureStats.CloneToPartStats(mixtureStats.productID, ProductType.Liquid, 0f);
        float totalQuantity = liquids.Sum(liquid => liquid.quantity);
        preservationFactor = totalQuantity > 0 ? liquids.Sum(liquid => liquid.quantity * liquid.thermalGoodness.AverageThermalGoodness) / totalQuantity : 0f;
        fluid.quantity = totalQuantity;

        foreach (ProductPartStats liquid in liquids)
        {
            fluid.fluidIngredients[liquid.productID] = (fluid.fluidIngredients.TryGetValue(liquid.productID, out float blended) ? blended : 0f) + liquid.quantity;

            foreach (KeyValuePair<int, float> flavour in liquid.takenFlavours)
            {
                fluid.takenFlavours[flavour.Key] = (fluid.takenFlavours.TryGetValue(flavour.Key, out float amount) ? amount : 0f) + flavour.Value;
            }
        }

        return fluid;
    }

    /// <summary>
    /// How much of each blended liquid the given quantity of this fluid holds.
    /// </summary>
    public Dictionary<int, float> GetFluidIngredients(float fluidQuantity)
    {
        float total = fluidIngredients.Values.Sum();
        return fluidIngredients.ToDictionary(ingredient => ingredient.Key, ingredient => total > 0 ? fluidQuantity * ingredient.Value / total : 0f);
    }
}
