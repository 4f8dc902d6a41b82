/*
 * The start: does the engine's part and no more. It creates the object that the game's first scene
 * holds, the GameBootstrap, and runs the player loop frame by frame until Application.Quit or the
 * frame limit. With --mode, once the main menu is open it starts that game mode in the kitchen
 * named by --kitchen (the mode's first kitchen by default) through GameManager, as the main menu
 * would; with --load it continues the game saved at PATH (the game's save file by default), as the
 * menu's continue would. The run ends through Application.Quit.
 *
 * Usage: dotnet run --project host -- [--frames N] [--mode career|sandbox|cookschool|pizza|
 *        pizzasandbox|baking|bakingsandbox|shelter|sheltersandbox|foodnetwork|christmas|gallarix|
 *        leaderboards] [--load [PATH]] [--kitchen ID] [--level N] [--tutorial] [--fastdelivery]
 *        [--minutes N] [--stars N] [--recipe ID] [--menu N]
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
		["sheltersandbox"] = GameState.ShelterSandbox,
		["foodnetwork"] = GameState.FoodNetwork,
		["christmas"] = GameState.ChristmasDinner,
		["gallarix"] = GameState.GallarixMode,
		["leaderboards"] = GameState.Leaderboards
	};

	public static int Main(string[] args)
	{
		int frames = 300;
		string mode = null, kitchen = null, save = null;
		bool load = false;
		int level = 0, minutes = 10, stars = 3, recipe = 1, menu = -1;
		bool tutorial = false, fastDelivery = false;
		for (int i = 0; i < args.Length; i++)
		{
			switch (args[i])
			{
				case "--frames": frames = int.Parse(args[++i]); break;
				case "--mode": mode = args[++i]; break;
				case "--load":
					load = true;
					if (i + 1 < args.Length && !args[i + 1].StartsWith("--"))
						save = args[++i];
					break;
				case "--kitchen": kitchen = args[++i]; break;
				case "--level": level = int.Parse(args[++i]); break;
				case "--tutorial": tutorial = true; break;
				case "--fastdelivery": fastDelivery = true; break;
				case "--minutes": minutes = int.Parse(args[++i]); break;
				case "--stars": stars = int.Parse(args[++i]); break;
				case "--recipe": recipe = int.Parse(args[++i]); break;
				case "--menu": menu = int.Parse(args[++i]); break;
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
		bool play = mode != null || load, started = !play, reported = !play;
		int readyAt = 0;
		while (ran < frames && EngineLoop.RunFrames(1) == 1)
		{
			ran++;
			if (!started && Game.UIFacade != null && GameManager.Me.IsMenu && !Game.UIFacade.LoadingScreenShown)
			{
				started = true;
				if (load)
				{
					save ??= Game.SaveLoadManager.SavePath;
					if (!System.IO.File.Exists(save))
					{
						Console.Error.WriteLine($"No saved game at {save}");
						Application.Quit();
						return 1;
					}
					Console.WriteLine($"Loading {save}");
					GameManager.Me.LoadGame(save, false);
				}
				else
					StartMode(mode, kitchen ?? Game.Configurations.Common.Kitchens.GetKitchenIDByGameMode(Modes[mode]), level, tutorial, fastDelivery, minutes, stars, recipe);
			}
			else if (started && !reported && GameManager.DuringGame && ++readyAt == 3)
			{
				// Reported on the third frame in play, once what a start leaves to the next frames has run.
				reported = true;
				readyAt = ran;
				Console.WriteLine($"Kitchen {GameManager.Me.KitchenID} ready in {GameManager.Me.GameState}: cash {PlayerStats.Me.Cash}, fame {PlayerStats.Me.fame}, day started {Game.CurrentGameService.DayFlow.IsDayStarted}");
			}
			else if (play && reported && ran == readyAt + menu)
			{
				Console.WriteLine("Back to the main menu");
				GameManager.Me.OpenMainMenu(() => Console.WriteLine($"Main menu open in {UnityEngine.SceneManagement.SceneManager.GetActiveScene().name}, service {Game.CurrentGameService?.GetType().Name ?? "none"}"));
			}
		}
		Console.WriteLine($"Ran {ran} frames");
		Application.Quit();
		return 0;
	}

	private static void StartMode(string mode, string kitchen, int level, bool tutorial, bool fastDelivery, int minutes, int stars, int recipeID)
	{
		Recipe recipe = Game.Configurations.Common.Recipes.AllRecipes.Find(r => r.ID == recipeID);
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
			case "shelter": GameManager.Me.StartShelter(kitchen, tutorial, fastDelivery); break;
			case "sheltersandbox": GameManager.Me.StartShelterSandbox(kitchen); break;
			case "foodnetwork": GameManager.Me.StartFoodNetwork(kitchen, minutes, stars, true, tutorial); break;
			case "christmas": GameManager.Me.StartChristmasDinner(kitchen, new ChristmasDinnerData()); break;
			case "gallarix": GameManager.Me.StartGallarixMode(kitchen, recipe); break;
			case "leaderboards": GameManager.Me.StartLeaderboards(kitchen, recipe); break;
		}
	}
}
