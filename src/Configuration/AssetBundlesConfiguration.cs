/*
 * Answers which asset bundles a set of content IDs and a scene need, from
 * AssetBundlesConfigurationNode. Every scene also needs the bundles that are always loaded.
 */
using System.Collections.Generic;
using System.Linq;

namespace Configuration
{
	[PropertyInitializeDefaultType(typeof(AssetBundlesConfigurationNode))]
	public class AssetBundlesConfiguration
	{
		[PropertyInitialize]
		public List<string> AlwaysLoadedAssetBundles { get; private set; }

		[PropertyInitialize]
		public List<SceneAssetBundleConfigurationData> SceneAssetBundleDataCollection { get; private set; }

		[PropertyInitialize]
		public List<ContentAssetBundleConfigurationData> ContentAssetBundleDataCollection { get; private set; }

		public List<string> GetAssetBundleNamesForContentIDCollection(List<string> contentIDs)
		{
			return ContentAssetBundleDataCollection.Where(data => contentIDs.Contains(data.ContentID)).SelectMany(data => data.RequiredAssetBundleNames).Distinct().ToList();
		}

		public List<string> GetAssetBundleNamesForScene(string sceneName)
		{
			IEnumerable<string> sceneBundles = SceneAssetBundleDataCollection.Where(data => data.SceneName == sceneName).SelectMany(data => data.RequiredAssetBundleNames);
			return AlwaysLoadedAssetBundles.Concat(sceneBundles).Distinct().ToList();
		}
	}
}
