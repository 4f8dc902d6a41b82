/*
 * A designer-created asset holding the pizza generator's dough types, prefabs and materials.
 */
using System.Collections.Generic;
using Configuration;
using UnityEngine;

namespace Pizza.Configuration
{
	public class PizzaGeneratorConfigurationNode : ScriptableObjectConfigurationNode
	{
		/// <summary>
		/// Each property hands out the serialized list itself, not a copy, so adding to or removing
		/// from it changes this asset's data; the names match the properties of
		/// PizzaGeneratorConfiguration.
		/// </summary>
		public List<PizzaDoughTypeData> DoughTypes => doughTypes;
		public List<PizzaAssetData> PizzaDoughAssets => pizzaDoughAssets;
		public List<PizzaAssetData> PizzaAssets => pizzaAssets;
		public List<PizzaDoughMaterialData> PizzaMaterialData => pizzaMaterialData;

		/// <summary>
		/// Each list starts empty, so a newly made asset has empty lists rather than null ones.
		/// </summary>
		[SerializeField]
		private List<PizzaDoughTypeData> doughTypes = new List<PizzaDoughTypeData>();

		[SerializeField]
		private List<PizzaAssetData> pizzaDoughAssets = new List<PizzaAssetData>();

		[SerializeField]
		private List<PizzaAssetData> pizzaAssets = new List<PizzaAssetData>();

		[SerializeField]
		private List<PizzaDoughMaterialData> pizzaMaterialData = new List<PizzaDoughMaterialData>();
	}
}
