/*
 * The material of a pizza of one volume level.
 */
using System;

namespace Pizza.Configuration
{
	[Serializable]
	public class PizzaMaterialData
	{
		public int volume;
		public string PizzaMaterialAssetBundleType;
		public string PizzaMaterialName;
	}
}
