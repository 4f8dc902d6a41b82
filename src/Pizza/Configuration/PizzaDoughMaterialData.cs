/*
 * The materials of one dough type: the dough's material and the pizza's material for each volume
 * level.
 */
using System;
using System.Collections.Generic;

namespace Pizza.Configuration
{
	[Serializable]
	public class PizzaDoughMaterialData
	{
		public string DoughType;
		public string DoughMaterialAssetBundleType;
		public string DoughMaterialName;
		public List<PizzaMaterialData> PizzaMaterials = new List<PizzaMaterialData>();
	}
}
