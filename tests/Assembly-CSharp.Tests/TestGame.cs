/*
 * Starts the game for a test as the host does: a fresh engine loop and persistent data folder, the
 * game's bootstrap object, and frames until the configurations are initialized.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

internal static class TestGame
{
	public static void Reset()
	{
		EngineLoop.Reset();
		Environment.SetEnvironmentVariable("GAME_PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid()));
		Game.Coroutines = null;
		Game.AssetBundles = null;
		Game.Configurations = null;
	}

	public static void Start()
	{
		Reset();
		new GameObject(nameof(GameBootstrap)).AddComponent<GameBootstrap>();
		for (int frame = 0; frame < 100 && !Game.Configurations.Initialized; frame++)
			EngineLoop.Step(1f / 60f);
		Assert.True(Game.Configurations.Initialized);
	}
}
