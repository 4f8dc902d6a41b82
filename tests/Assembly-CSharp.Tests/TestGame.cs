/*
 * Starts the game for a test as the host does: a fresh engine loop, persistent data folder and
 * settings file, the game's bootstrap object, and frames until the configurations are initialized
 * and the main menu is open.
 */
using System;
using System.IO;
using System.Reflection;
using CS.Settings;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

internal static class TestGame
{
	public static void Reset()
	{
		Game.KitchenServices?.HandleLeavingKitchenGame();
		EngineLoop.Reset();
		Environment.SetEnvironmentVariable("GAME_PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid()));
		Game.Coroutines = null;
		Game.AssetBundles = null;
		Game.Configurations = null;
		Game.UIFacade = null;
		Rewired.JoystickState.Reset();
		BC.GamingPlatforms.GamingPlatformManager.StatsAchievements.Reset();
		BC.GamingPlatforms.GamingPlatformManager.Leaderboards.Reset();
		INI.DeInitGlobal();
		File.Copy(Path.Combine(Application.dataPath, "Resources", "DefaultSettings.ini"), Path.Combine(Application.streamingAssetsPath, "settings.ini"), true);
	}

	public static void Start()
	{
		Reset();
		Boot();
	}

	/// <summary>
	/// Starts the game again in the same persistent data folder, as a new session would.
	/// </summary>
	public static void Boot()
	{
		Game.KitchenServices?.HandleLeavingKitchenGame();
		EngineLoop.Reset();
		new GameObject(nameof(GameBootstrap)).AddComponent<GameBootstrap>();
		RunUntil(() => Game.Configurations.Initialized && GameManager.Me.IsMenu && !Game.UIFacade.LoadingScreenShown);
	}

	public static void RunUntil(Func<bool> condition, int maxFrames = 600)
	{
		for (int frame = 0; frame < maxFrames && !condition(); frame++)
			EngineLoop.Step(1f / 60f);
		Assert.True(condition());
	}

	/// <summary>
	/// Starts a classic career and runs until its kitchen is in play.
	/// </summary>
	public static void Career()
	{
		Start();
		GameManager.Me.StartBaseCareer("classic");
		RunUntil(() => GameManager.DuringGame);
	}

	/// <summary>
	/// Starts the pizza kitchen, or its sandbox, and runs until it is in play.
	/// </summary>
	public static Pizza.PizzaService Pizza(bool sandbox = false)
	{
		Start();
		if (sandbox)
			GameManager.Me.StartPizzaSandbox("pizzeria");
		else
			GameManager.Me.StartPizza("pizzeria", tutorial: false);
		RunUntil(() => GameManager.DuringGame);
		return Game.CurrentPizzaGameService;
	}

	/// <summary>
	/// Sets a field as a designer would in a prefab, declared on the type or one of its bases.
	/// </summary>
	public static void Set(object target, string field, object value)
	{
		Type type = target.GetType();
		while (type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public) == null)
			type = type.BaseType;
		type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
	}

	/// <summary>
	/// A new object at the position with a unit box collider, trigger or solid, and the component.
	/// </summary>
	public static T Place<T>(string name, Vector3 position, bool trigger = false) where T : Component
	{
		GameObject go = new GameObject(name);
		go.transform.position = position;
		go.AddComponent<BoxCollider>().isTrigger = trigger;
		return go.AddComponent<T>();
	}
}
