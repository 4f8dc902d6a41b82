/*
 * A serializable record that pairs a content ID with the names of the asset bundles that content
 * needs; Unity fills the private fields, and the getters expose them read-only.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Configuration
{
	[Serializable]
	// Keep it public for external mods
	public class ContentAssetBundleConfigurationData
	{
		public string ContentID => contentID;
		public List<string> RequiredAssetBundleNames => requiredAssetBundleNames;

		[SerializeField]
		private string contentID;

		[SerializeField]
		private List<string> requiredAssetBundleNames;
	}
}
