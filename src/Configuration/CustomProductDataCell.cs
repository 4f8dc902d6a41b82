/*
 * One item of the shelter sandbox's fast-delivery shop, named by ID and bundle type.
 */
using System;

namespace Configuration
{
	[Serializable]
	public class CustomProductDataCell
	{
		public int id;
		public AssetBundleType bundleType;

		public int Id => id;
		public AssetBundleType BundleType => bundleType;
	}
}
