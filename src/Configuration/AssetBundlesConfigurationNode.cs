/*
 * A designer-created asset, made through the Create menu under Configuration, that lists asset
 * bundles. It holds the bundles that are always loaded, per-scene bundle data, bundle mapping data
 * and per-content bundle requirements. Unity fills the private lists from the asset, and the
 * getters hand out those same list objects.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Configuration
{
	[CreateAssetMenu(fileName = nameof(AssetBundlesConfigurationNode), menuName = "Configuration/Asset Bundles Configuration")]
	public class AssetBundlesConfigurationNode : ScriptableObjectConfigurationNode
	{
		public List<string> AlwaysLoadedAssetBundles => alwaysLoadedAssetBundles;
		public List<SceneAssetBundleConfigurationData> SceneAssetBundleDataCollection => sceneAssetBundleDataCollection;
		public List<AssetBundleMappingConfigurationData> AssetBundleMappingDataCollection => assetBundleMappingDataCollection;
		/// <summary>
		/// Each entry ties a content ID to the bundle names that content needs; see
		/// ContentAssetBundleConfigurationData.
		/// </summary>
		public List<ContentAssetBundleConfigurationData> ContentAssetBundleDataCollection => contentAssetBundleDataCollection;

		[SerializeField]
		private List<string> alwaysLoadedAssetBundles = null;

		[SerializeField]
		private List<SceneAssetBundleConfigurationData> sceneAssetBundleDataCollection = null;

		[SerializeField]
		private List<AssetBundleMappingConfigurationData> assetBundleMappingDataCollection = null;

		[SerializeField]
		private List<ContentAssetBundleConfigurationData> contentAssetBundleDataCollection = null;
	}
}
