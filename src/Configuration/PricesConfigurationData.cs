/*
 * The shelter shop's price list: each entry names an asset by ID and bundle type, its price, the
 * shop tab it is sold under, the kitchens that sell it (all when none are listed), the day from
 * which it is sold, and for virtual items the content bought.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Configuration
{
	[Serializable]
	public class PricesConfigurationData
	{
		public enum ShopTab
		{
			Products,
			Liquids,
			Spices,
			Tools,
			Utensils,
			Containers,
			Misc
		}

		[Serializable]
		public class PriceData
		{
			public int id;
			public AssetBundleType assetBundleType;
			public float price;
			public ShopTab shopTab;
			public List<string> kitchens = new List<string>();
			public int availableFromDay;
			public UnityEngine.Object content;

			public AssetBundleType AssetBundleType => assetBundleType;
		}

		[SerializeField]
		private List<PriceData> priceDataCollection = new List<PriceData>();

		public IReadOnlyList<PriceData> PriceDataCollection => priceDataCollection;

		public List<PriceData> GetPriceDataCollection(string kitchenId, params ShopTab[] shopTabs)
		{
			return priceDataCollection.Where(priceData => shopTabs.Contains(priceData.shopTab) &&
				(priceData.kitchens.Count == 0 || priceData.kitchens.Contains(kitchenId))).ToList();
		}
	}
}
