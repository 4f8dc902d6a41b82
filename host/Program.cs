/*
 * The start: does the engine's part and no more. It creates the object that the game's first scene
 * holds, the GameBootstrap, and runs the player loop frame by frame until Application.Quit or the
 * frame limit.
 *
 * Usage: dotnet run --project host -- [--frames N]
 */
using System;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		int frames = 300;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--frames" && i + 1 < args.Length)
				frames = int.Parse(args[++i]);
		}

		new GameObject(nameof(GameBootstrap)).AddComponent<GameBootstrap>();
		int ran = EngineLoop.RunFrames(frames);
		Console.WriteLine($"Ran {ran} frames");
		return 0;
	}
}
