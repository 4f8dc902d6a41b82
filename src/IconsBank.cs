/*
 * Looks up icons in two lists set up in the Inspector. A temperature matches the first entry whose
 * range holds it, with the minimum inclusive and the maximum exclusive; a product type matches the
 * first entry of that type. When nothing matches, Find returns the type's default value.
 */
using System.Collections.Generic;
using UnityEngine;
using LanleTix;

public class IconsBank : Singleton<IconsBank>
{
    [SerializeField]
    private List<TemperatureIcon> temperatureIcon;

    [SerializeField]
    private List<ProductTypeIcon> productTypeIcon;

    public TemperatureIcon GetTemperatureIcon(float temp)
    {
        // With ranges [0, 50) and [50, 100), a temperature of 50 selects the second icon.
        return temperatureIcon.Find(x => temp < x.maxTemperature && x.minTemperature <= temp);
    }

    public ProductTypeIcon GetProductTypeIcon(DishProductType productType)
    {
        return productTypeIcon.Find(x => x.ProductType == productType);
    }
}
