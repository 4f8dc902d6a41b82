/*
 * The quality requirements of one dish component.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class DishComponentData
{
    public List<DishComponentQualityRequirements> qualityRequirements = new List<DishComponentQualityRequirements>();
}
