/*
 * Stand-in for the engine's assets: ScriptableObject, TextAsset, art placeholders, Resources and
 * AssetBundle, read from the Assets folder. A ScriptableObject or prefab is a JSON file, a text
 * asset a plain file, and art a blank placeholder that carries the requested name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>
	/// Engine asset types are read from loose files under Assets. Resources and AssetBundle share
	/// one cache keyed by path and type, so each load returns the same object.
	/// </summary>
	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
		public static ScriptableObject CreateInstance(Type type) => (ScriptableObject)Activator.CreateInstance(type, true);
	}

	public class TextAsset : Object
	{
		private readonly string content;

		public TextAsset() : this("") { }
		public TextAsset(string text) { content = text; }

		public string text => content;
		public byte[] bytes => System.Text.Encoding.UTF8.GetBytes(content);
		public override string ToString() => content;
	}

	public class Sprite : Object { }

	public static class Resources
	{
		public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

		public static Object Load(string path, Type type) => AssetStore.Load(Path.Combine(Application.dataPath, "Resources", path), type);

		/// <summary>
		/// This completes before returning, while the engine's operation runs asynchronously.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets()
		{
			AsyncOperation operation = new AsyncOperation();
			operation.Complete();
			return operation;
		}
	}

	/// <summary>
	/// A bundle is a folder of Assets/Bundles; its assets are the files in it.
	/// </summary>
	public class AssetBundle : Object
	{
		private string folder;

		public static AssetBundle LoadFromFile(string path) => Directory.Exists(path) ? new AssetBundle { folder = path, name = Path.GetFileName(path) } : null;

		public T LoadAsset<T>(string assetName) where T : Object => (T)LoadAsset(assetName, typeof(T));

		public Object LoadAsset(string assetName, Type type) => AssetStore.Load(Path.Combine(folder, assetName), type);

		public T[] LoadAllAssets<T>() where T : Object
		{
			return Directory.GetFiles(folder).Select(Path.GetFileNameWithoutExtension).Distinct()
				.Select(n => LoadAsset(n, typeof(T))).OfType<T>().ToArray();
		}

		/// <summary>
		/// This is an empty body, while the engine frees the bundle and with true destroys its
		/// loaded assets.
		/// </summary>
		public void Unload(bool unloadAllLoadedObjects) { }
	}

	internal static class AssetStore
	{
		private static readonly Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();

		internal static void Clear() => cache.Clear();

		private static bool IsData(Type type) => type == typeof(TextAsset) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type) || typeof(ScriptableObject).IsAssignableFrom(type) || type == typeof(Object);

		/// <summary>
		/// A reference written as {"$asset": "bundle/name"} in another asset.
		/// </summary>
		internal static Object LoadReference(string reference, Type type) => Load(Path.Combine(Application.dataPath, "Bundles", reference), type);

		internal static Object Load(string pathWithoutExtension, Type type)
		{
			if (cache.TryGetValue((pathWithoutExtension, type), out Object cached))
				return cached;
			string name = Path.GetFileName(pathWithoutExtension);
			string directory = Path.GetDirectoryName(pathWithoutExtension);
			string file = Directory.Exists(directory)
				? Directory.GetFiles(directory).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == name || Path.GetFileName(f) == name)
				: null;
			Object asset;
			// For a type that is not data, a named blank is made even when no file exists, where
			// the engine's Resources.Load gives null.
			if (!IsData(type) && !(type == typeof(Material) && file != null))
			{
				asset = (Object)Activator.CreateInstance(type, true);
				asset.name = name;
			}
			else if (file == null)
			{
				return null;
			}
			else if (type == typeof(TextAsset))
			{
				asset = new TextAsset(File.ReadAllText(file)) { name = name };
			}
			else
			{
				asset = JsonUtility.ReadAsset(JsonDocument.Parse(File.ReadAllText(file)).RootElement, name, type);
			}
			cache[(pathWithoutExtension, type)] = asset;
			return asset;
		}
	}
}
