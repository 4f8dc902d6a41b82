/*
 * The stand-in's player loop, the one API that the engine itself lacks: the host and the tests call
 * Step or RunFrames. A frame advances Time, calls Start, FixedUpdate, Update, resumes coroutines,
 * calls LateUpdate and OnGUI, resumes end-of-frame coroutines and carries out the pending Destroy calls.
 */
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class EngineLoop
	{
		internal static readonly List<GameObject> SceneObjects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		private static readonly List<(Object target, float time)> pendingDestroys = new List<(Object, float)>();
		internal static int loadingAssets;
		internal static int suspendLifecycle;

		internal static void ScheduleDestroy(Object target, float delay)
		{
			pendingDestroys.Add((target, Time.time + delay));
		}

		private static List<MonoBehaviour> ActiveBehaviours()
		{
			return SceneObjects.Where(go => go.activeInHierarchy)
				.SelectMany(go => go.components.OfType<MonoBehaviour>())
				.Where(b => b.enabled && !b.isDestroyed)
				.ToList();
		}

		private static void SendToActive(List<MonoBehaviour> behaviours, string message)
		{
			foreach (MonoBehaviour behaviour in behaviours)
			{
				if (behaviour.isActiveAndEnabled && !behaviour.isDestroyed)
					Lifecycle.Send(behaviour, message);
			}
		}

		private static void ResumeCoroutines(bool endOfFrame)
		{
			foreach (Coroutine coroutine in coroutines.ToList())
			{
				if (!coroutine.done && coroutine.IsReady(endOfFrame))
					coroutine.Run();
			}
		}

		/// <summary>
		/// Runs one frame of dt unscaled seconds.
		/// </summary>
		public static void Step(float dt)
		{
			Time.Advance(dt);
			InputState.NextFrame();
			SceneManagement.SceneManager.ProcessPendingLoads();
			List<MonoBehaviour> behaviours = ActiveBehaviours();
			foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
			{
				behaviour.started = true;
				// A Start that returns an enumerator runs as a coroutine, as in the engine.
				if (behaviour.isActiveAndEnabled && Lifecycle.Send(behaviour, "Start") is System.Collections.IEnumerator routine)
					behaviour.StartCoroutine(routine);
			}
			SendToActive(behaviours, "FixedUpdate");
			Physics.Simulate();
			SendToActive(behaviours, "Update");
			ResumeCoroutines(false);
			SendToActive(ActiveBehaviours(), "LateUpdate");
			GUIState.BeginPass();
			SendToActive(ActiveBehaviours(), "OnGUI");
			ResumeCoroutines(true);
			foreach (var pending in pendingDestroys.Where(p => p.time <= Time.time).ToList())
			{
				pendingDestroys.Remove(pending);
				Object.DestroyImmediate(pending.target);
			}
		}

		internal static void SendQuit() => SendToActive(ActiveBehaviours(), "OnApplicationQuit");

		/// <summary>
		/// Runs count frames, or fewer when Application.Quit is called; returns the frames run.
		/// </summary>
		public static int RunFrames(int count, float dt = 1f / 60f)
		{
			int frame = 0;
			while (frame < count && !Application.quitRequested)
			{
				Step(dt);
				frame++;
			}
			return frame;
		}

		/// <summary>
		/// Destroys every object and resets time and the quit flag, so that a test starts anew.
		/// Objects made by OnDestroy handlers meanwhile (such as a singleton's Me) are destroyed too.
		/// </summary>
		public static void Reset()
		{
			while (SceneObjects.Any(go => go.transform.parent == null))
				foreach (GameObject go in SceneObjects.Where(go => go.transform.parent == null).ToList())
					Object.DestroyImmediate(go);
			SceneObjects.Clear();
			coroutines.Clear();
			pendingDestroys.Clear();
			AssetStore.Clear();
			SceneManagement.SceneManager.Reset();
			Time.Reset();
			Application.quitRequested = false;
			InputState.Reset();
			GUIState.Reset();
			Physics.Reset();
			PlayerPrefs.Unload();
		}
	}

	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeSinceLevelLoad => time - levelLoadTime;
		public static float timeScale { get; set; } = 1f;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static int frameCount { get; private set; }
		internal static float levelLoadTime;

		internal static void Advance(float dt)
		{
			frameCount++;
			unscaledDeltaTime = dt;
			unscaledTime += dt;
			realtimeSinceStartup += dt;
			deltaTime = dt * timeScale;
			time += deltaTime;
		}

		internal static void Reset()
		{
			time = deltaTime = unscaledTime = unscaledDeltaTime = realtimeSinceStartup = levelLoadTime = 0f;
			timeScale = 1f;
			fixedDeltaTime = 0.02f;
			frameCount = 0;
		}
	}
}
