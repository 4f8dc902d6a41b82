/*
 * A dough or pizza prefab (its ID in an asset bundle) and the dough types and volume levels it is
 * used for.
 */
using System;
using System.Collections.Generic;

namespace Pizza.Configuration
{
	[Serializable]
	public class PizzaAssetData
	{
		public List<string> DoughType = new List<string>();
		public List<int> Volume = new List<int>();
		public string AssetBundleType;
		public int ID;
	}
}
