/*
 * The start: does the engine's part and no more. It creates the object that the game's first scene
 * holds, the GameBootstrap, and runs the player loop frame by frame until Application.Quit or the
 * frame limit. With --mode, once the main menu is open it starts that game mode in the kitchen
 * named by --kitchen (the mode's first kitchen by default) through GameManager, as the main menu
 * would.
 *
 * Usage: dotnet run --project host -- [--frames N] [--mode career|sandbox|cookschool|pizza|
 *        pizzasandbox|baking|bakingsandbox|shelter|sheltersandbox] [--kitchen ID] [--level N] [--tutorial]
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Program
{
	private static readonly Dictionary<string, GameState> Modes = new Dictionary<string, GameState>
	{
		["career"] = GameState.Career,
		["sandbox"] = GameState.Sandbox,
		["cookschool"] = GameState.CookingSchool,
		["pizza"] = GameState.Pizza,
		["pizzasandbox"] = GameState.PizzaSandbox,
		["baking"] = GameState.Baking,
		["bakingsandbox"] = GameState.BakingSandbox,
		["shelter"] = GameState.Shelter,
		["sheltersandbox"] = GameState.ShelterSandbox
	};

	public static int Main(string[] args)
	{
		int frames = 300;
		string mode = null, kitchen = null;
		int level = 0;
		bool tutorial = false;
		for (int i = 0; i < args.Length; i++)
		{
			switch (args[i])
			{
				case "--frames": frames = int.Parse(args[++i]); break;
				case "--mode": mode = args[++i]; break;
				case "--kitchen": kitchen = args[++i]; break;
				case "--level": level = int.Parse(args[++i]); break;
				case "--tutorial": tutorial = true; break;
				default: Console.Error.WriteLine($"Unknown argument {args[i]}"); return 2;
			}
		}
		if (mode != null && !Modes.ContainsKey(mode))
		{
			Console.Error.WriteLine($"Unknown mode {mode}");
			return 2;
		}

		new GameObject(nameof(GameBootstrap)).AddComponent<GameBootstrap>();
		int ran = 0;
		bool started = mode == null, reported = mode == null;
		while (ran < frames && EngineLoop.RunFrames(1) == 1)
		{
			ran++;
			if (!started && Game.UIFacade != null && GameManager.Me.IsMenu && !Game.UIFacade.LoadingScreenShown)
			{
				started = true;
				StartMode(mode, kitchen ?? Game.Configurations.Common.Kitchens.GetKitchenIDByGameMode(Modes[mode]), level, tutorial);
			}
			else if (started && !reported && GameManager.DuringGame)
			{
				reported = true;
				Console.WriteLine($"Kitchen {GameManager.Me.KitchenID} ready in {GameManager.Me.GameState}: cash {PlayerStats.Me.Cash}, fame {PlayerStats.Me.fame}, day started {Game.CurrentGameService.DayFlow.IsDayStarted}");
			}
		}
		Console.WriteLine($"Ran {ran} frames");
		return 0;
	}

	private static void StartMode(string mode, string kitchen, int level, bool tutorial)
	{
		Console.WriteLine($"Starting {mode} in kitchen {kitchen}");
		switch (mode)
		{
			case "career": GameManager.Me.StartBaseCareer(kitchen, level, tutorial); break;
			case "sandbox": GameManager.Me.StartBaseSandbox(kitchen); break;
			case "cookschool": GameManager.Me.StartCookSchool(kitchen); break;
			case "pizza": GameManager.Me.StartPizza(kitchen, tutorial); break;
			case "pizzasandbox": GameManager.Me.StartPizzaSandbox(kitchen); break;
			case "baking": GameManager.Me.StartBaking(kitchen, tutorial); break;
			case "bakingsandbox": GameManager.Me.StartBakingSandbox(kitchen); break;
			case "shelter": GameManager.Me.StartShelter(kitchen, tutorial, true); break;
			case "sheltersandbox": GameManager.Me.StartShelterSandbox(kitchen); break;
		}
	}
}
