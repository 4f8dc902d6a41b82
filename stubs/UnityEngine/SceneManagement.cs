/*
 * Stand-in for the engine's scene management. Loading a scene makes a new empty scene of that name:
 * a single load destroys every object that is not marked DontDestroyOnLoad, an additive load keeps
 * them. An asynchronous load takes effect at the start of the next frame. sceneLoaded is raised
 * after each load.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single = 0,
		Additive = 1
	}

	public struct Scene
	{
		public string name { get; internal set; }
		public bool IsValid() => name != null;
	}

	public static class SceneManager
	{
		private static readonly List<Scene> loadedScenes = new List<Scene>();
		private static readonly List<(string name, LoadSceneMode mode, AsyncOperation operation)> pending = new List<(string, LoadSceneMode, AsyncOperation)>();

		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

		public static int sceneCount => loadedScenes.Count;

		public static Scene GetActiveScene() => loadedScenes.FirstOrDefault();

		public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
		{
			if (mode == LoadSceneMode.Single)
			{
				foreach (GameObject go in EngineLoop.SceneObjects.Where(go => go.transform.parent == null && !go.dontDestroyOnLoad).ToList())
					Object.DestroyImmediate(go);
				loadedScenes.Clear();
				Time.levelLoadTime = Time.time;
			}
			Scene scene = new Scene { name = sceneName };
			loadedScenes.Add(scene);
			sceneLoaded?.Invoke(scene, mode);
		}

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
		{
			AsyncOperation operation = new AsyncOperation();
			pending.Add((sceneName, mode, operation));
			return operation;
		}

		internal static void ProcessPendingLoads()
		{
			foreach (var load in pending.ToList())
			{
				pending.Remove(load);
				LoadScene(load.name, load.mode);
				load.operation.Complete();
			}
		}

		internal static void Reset()
		{
			loadedScenes.Clear();
			pending.Clear();
			sceneLoaded = null;
		}
	}
}
