/*
 * Loads the game's asset bundles from Assets/Bundles and the assets in them. Every request for a
 * bundle adds a reference and every release removes one; UnloadUnusedAssetBundles unloads the
 * bundles that no one references any more. Bundles load at once, so none is ever still loading.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public class AssetBundlesManager
{
    private readonly Dictionary<string, AssetBundle> loadedAssetBundles = new Dictionary<string, AssetBundle>();
    private readonly Dictionary<string, int> referenceCounts = new Dictionary<string, int>();

    public bool IsLoadingAnyAssetBundle => false;

    public void LoadAssetBundles(IEnumerable<string> assetBundleNames)
    {
        foreach (string assetBundleName in assetBundleNames)
        {
            if (!loadedAssetBundles.ContainsKey(assetBundleName))
            {
                AssetBundle assetBundle = AssetBundle.LoadFromFile(Path.Combine(Application.dataPath, "Bundles", assetBundleName));

                if (assetBundle == null)
                {
                    Debug.LogError($"Failed to load asset bundle {assetBundleName}");
                    continue;
                }

                loadedAssetBundles.Add(assetBundleName, assetBundle);
            }

            referenceCounts[assetBundleName] = ReferenceCount(assetBundleName) + 1;
        }
    }

    public int ReferenceCount(string assetBundleName)
    {
        return referenceCounts.TryGetValue(assetBundleName, out int count) ? count : 0;
    }

    public void DecreaseAssetBundlesReferenceCount(IEnumerable<string> assetBundleNames)
    {
        foreach (string assetBundleName in assetBundleNames.Where(name => ReferenceCount(name) > 0))
        {
            referenceCounts[assetBundleName]--;
        }
    }

    public void UnloadUnusedAssetBundles()
    {
        foreach (string assetBundleName in loadedAssetBundles.Keys.Where(name => ReferenceCount(name) == 0).ToList())
        {
            loadedAssetBundles[assetBundleName].Unload(false);
            loadedAssetBundles.Remove(assetBundleName);
        }
    }

    /// <summary>
    /// Null when the bundle is not loaded or the asset is missing.
    /// </summary>
    public T LoadAsset<T>(string assetBundleName, string assetName) where T : Object
    {
        return loadedAssetBundles.TryGetValue(assetBundleName, out AssetBundle assetBundle) ? assetBundle.LoadAsset<T>(assetName) : null;
    }
}
