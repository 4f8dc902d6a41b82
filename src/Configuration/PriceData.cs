/*
 * The price of one asset of a kind.
 */
using System;

namespace Configuration
{
	[Serializable]
	public class PriceData
	{
		public int id;
		public AssetBundleType type;
		public float price;
	}
}
