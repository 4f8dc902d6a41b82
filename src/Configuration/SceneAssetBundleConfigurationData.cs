/*
 * A serializable record of the asset bundles that one scene needs.
 */
using System;

namespace Configuration
{
	[Serializable]
	public class SceneAssetBundleConfigurationData
	{
	}
}
