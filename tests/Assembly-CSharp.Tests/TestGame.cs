/*
 * Starts the game for a test as the host does: a fresh engine loop, persistent data folder and
 * settings file, the game's bootstrap object, and frames until the configurations are initialized
 * and the main menu is open.
 */
using System;
using System.IO;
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
}
