/*
 * Loads the game's asset bundles from Assets/Bundles and the assets in them; a bundle stays loaded
 * once it is loaded.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class AssetBundlesManager
{
	private readonly Dictionary<string, AssetBundle> loadedAssetBundles = new Dictionary<string, AssetBundle>();

	public void LoadAssetBundles(IEnumerable<string> assetBundleNames)
	{
		foreach (string assetBundleName in assetBundleNames)
		{
			if (loadedAssetBundles.ContainsKey(assetBundleName))
			{
				continue;
			}

			AssetBundle assetBundle = AssetBundle.LoadFromFile(Path.Combine(Application.dataPath, "Bundles", assetBundleName));

			if (assetBundle == null)
			{
				Debug.LogError($"Failed to load asset bundle {assetBundleName}");
				continue;
			}

			loadedAssetBundles.Add(assetBundleName, assetBundle);
		}
	}

	/// <summary>
	/// Loads the bundle first when it is not loaded yet; null when the bundle or asset is missing.
	/// </summary>
	public T LoadAsset<T>(string assetBundleName, string assetName) where T : Object
	{
		LoadAssetBundles(new[] { assetBundleName });

		return loadedAssetBundles.TryGetValue(assetBundleName, out AssetBundle assetBundle) ? assetBundle.LoadAsset<T>(assetName) : null;
	}
}
