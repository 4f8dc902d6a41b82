/*
 * What a dish component needs of one product: the product or one of its alternatives, the target
 * quantity, and the weights of its taste, technique, temperature and thermal processing.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class DishComponentQualityRequirements
{
    public int productID;
    public List<int> alternativeProductsID = new List<int>();
    public float targetQuantity;
    public float tasteWeight;
    public float technicalWeight;
    public float temperatureWeight;
    public float thermalWeight;
}
