/*
 * A serializable record of the asset bundles that one scene needs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Configuration
{
	[Serializable]
	public class SceneAssetBundleConfigurationData
	{
		public string SceneName => sceneName;
		public List<string> RequiredAssetBundleNames => requiredAssetBundleNames;

		[SerializeField]
		private string sceneName;

		[SerializeField]
		private List<string> requiredAssetBundleNames;
	}
}
