/*
 * A serializable record that maps an asset bundle to the name it is loaded under.
 */
using System;

namespace Configuration
{
	[Serializable]
	public class AssetBundleMappingConfigurationData
	{
	}
}
