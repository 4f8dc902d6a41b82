/*
 * Drives each game mode end to end from the main menu. Play starts the test game, notes which
 * behaviour types the menu holds and runs frames until the requested state is in play; each test
 * then checks the mode's content ids, services, tutorial, pause and unlock state. BackToMenu ends
 * the run and relies on the list Play made, so Play has to come first in a test. WithoutErrors
 * wraps steps whose console error output must stay empty. The last test checks that a mode comes
 * back from a save made while it ran.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CS.GUI;
using DarkTonic.MasterAudio;
using LanleTix;
using TMPro;
using UnityEngine;
using Xunit;

public class ModesTests
{
	/// <summary>
	/// Behaviour types found at the main menu, written by Play and read by BackToMenu; being
	/// static, each test overwrites it.
	/// </summary>
	private static HashSet<Type> menuTypes;

	/// <summary>
	/// Starts the game, notes what the main menu holds, starts the mode and runs until it is in play.
	/// </summary>
	private static void Play(Action start, GameState state)
	{
		TestGame.Start();
		// Taken before the mode starts, so only types the mode itself brings count as leftovers
		// later.
		menuTypes = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().Select(b => b.GetType()).ToHashSet();
		start();
		TestGame.RunUntil(() => GameManager.Me.GameState == state && GameManager.DuringGame);
	}

	/// <summary>
	/// Goes back to the main menu: nothing is logged as an error, no object of the kitchen is left
	/// (only the menu's and lasting singletons), the mode's clock stops and no sound plays.
	/// </summary>
	private static void BackToMenu(params string[] sounds)
	{
		// Read before leaving, since the game service is gone afterwards; when the time service is
		// some other type the value is null and both sides of the check below compare default, so
		// it passes.
		DateTimeTimeManager clock = Game.CurrentGameService.Time as DateTimeTimeManager;
		WithoutErrors(() =>
		{
			GameManager.Me.OpenMainMenu();
			TestGame.RunUntil(() => GameManager.Me.IsMenu && !Game.UIFacade.LoadingScreenShown);
			DateTime stopped = clock?.CurrentDateTime ?? default;
			// Thirty frames after the menu is shown, the mode's clock must not have moved.
			EngineLoop.RunFrames(30);
			Assert.Equal(stopped, clock?.CurrentDateTime ?? default);
		});
		Assert.Null(Game.CurrentGameService);
		// Any live behaviour that was not at the menu fails the test unless its type derives
		// directly from Singleton of itself, such as a class Foo declared as Singleton<Foo>.
		Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().Select(b => b.GetType()),
			type => !menuTypes.Contains(type) && type.BaseType != typeof(Singleton<>).MakeGenericType(type));
		// Each sound group the caller names must have stopped.
		Assert.DoesNotContain(sounds, MasterAudio.IsSoundGroupPlaying);
	}

	private static void WithoutErrors(Action run)
	{
		TextWriter stderr = Console.Error;
		StringWriter errors = new StringWriter();
		// Error output goes into a buffer while run executes and is restored in finally even when
		// run throws; the empty check comes after, so a throw skips it and the exception fails the
		// test instead.
		Console.SetError(errors);
		try
		{
			run();
		}
		finally
		{
			Console.SetError(stderr);
		}
		Assert.Equal("", errors.ToString());
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void PizzaStartsItsDayAndItsTutorialWhenAsked(bool tutorial)
	{
		Play(() => GameManager.Me.StartPizza("pizzeria", tutorial), GameState.Pizza);

		Assert.Equal(new[] { "pizza" }, GameManager.Me.CurrentContentIDs);
		Assert.True(Game.CurrentPizzaGameService.Initialized);
		Assert.True(Game.CurrentGameService.DayFlow.IsDayStarted);
		// With the tutorial asked for it runs and is unfinished; without it, it counts as
		// finished.
		Assert.Equal(!tutorial, PizzaTutorialController.Me.IsTutorialFinished);
		Assert.Equal(tutorial, PizzaTutorialController.Me.IsRunning);
		Assert.False(TemporalSingleton<ProductsManager>.Me.AllProductsUnlocked);
		BackToMenu();
	}

	[Fact]
	public void PizzaSandboxUnlocksEveryProductAndRecipe()
	{
		Play(() => GameManager.Me.StartPizzaSandbox("pizzeria"), GameState.PizzaSandbox);

		Assert.True(TemporalSingleton<ProductsManager>.Me.AllProductsUnlocked);
		// The sandbox unlocks every configured pizza recipe, so both counts match.
		Assert.Equal(Game.Configurations.Pizza.Recipes.AllRecipes.Count, Game.CurrentPizzaGameService.RecipesManager.UnlockedRecipes.Count);
		Assert.True(TemporalSingleton<SandboxManager>.Me.IsInitialized);
		Assert.True(Game.CurrentGameService.DayFlow.IsDayStarted);
		BackToMenu();
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void BakingPausesForItsInitialTutorialAndResumesAfterIt(bool tutorial)
	{
		Play(() => GameManager.Me.StartBaking("bakery", tutorial), GameState.Baking);
		Baking.BakingTutorialData data = Game.Services.GetService<Baking.BakingService>().Data.BakingTutorialData;
		// With the tutorial the game pauses at a time scale of 0 and the tutorial ambience plays;
		// without it play runs at scale 1.
		Assert.Equal(tutorial, GameManager.Paused);
		Assert.Equal(tutorial, data.TutorialActive);
		Assert.Equal(tutorial, MasterAudio.IsSoundGroupPlaying("BakingInitialTutorialAmbient"));
		Assert.Equal(tutorial ? 0f : 1f, Time.timeScale);
		// Three frames later the pause still holds, so only the tutorial's button ends it.
		EngineLoop.RunFrames(3);
		Assert.Equal(tutorial, GameManager.Paused);
		if (tutorial)
			UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Button>().Single(b => b.transform.parent.name.StartsWith("BakingInitialTutorials")).onClick.Invoke();
		EngineLoop.RunFrames(2);

		Assert.Equal(new[] { "base", "baking" }, GameManager.Me.CurrentContentIDs);
		Assert.True(Game.CurrentGameService.DayFlow.IsDayStarted);
		Assert.True(TemporalSingleton<ProductsManager>.Me.AllProductsUnlocked);
		Assert.False(GameManager.Paused);
		Assert.False(data.TutorialActive);
		Assert.False(MasterAudio.IsSoundGroupPlaying("BakingInitialTutorialAmbient"));
		Assert.Equal(1f, Time.timeScale);
		// Passes the ambience group so BackToMenu also checks it is silent.
		BackToMenu("BakingInitialTutorialAmbient");
	}

	[Fact]
	public void BakingSandboxStartsItsDayWithoutTutorial()
	{
		Play(() => GameManager.Me.StartBakingSandbox("bakery"), GameState.BakingSandbox);

		Assert.False(Game.Services.GetService<Baking.BakingService>().Data.BakingTutorialData.TutorialActive);
		Assert.False(GameManager.Paused);
		Assert.True(Game.CurrentGameService.DayFlow.IsDayStarted);
		Assert.True(TemporalSingleton<SandboxManager>.Me.IsInitialized);
		BackToMenu();
	}

	[Theory]
	[InlineData(true, false)]
	[InlineData(false, true)]
	public void ShelterStartsItsDayAfterTheIntroWithTheChosenTutorialAndDelivery(bool tutorial, bool fastDelivery)
	{
		Play(() => GameManager.Me.StartShelter("shelter", tutorial, fastDelivery), GameState.Shelter);
		// Right after the mode is in play the day has not started yet; two frames later it has.
		Assert.False(Game.CurrentGameService.DayFlow.IsDayStarted);
		EngineLoop.RunFrames(2);

		Assert.Equal(new[] { "shelter" }, GameManager.Me.CurrentContentIDs);
		Assert.True(Game.CurrentGameService.DayFlow.IsDayStarted);
		Assert.Equal(tutorial, Game.CurrentShelterGameService.Tutorial.Active);
		Assert.Equal(tutorial, Game.CurrentShelterGameService.Tutorial.Started);
		Assert.Equal(fastDelivery, Game.CurrentShelterGameService.Trade.FastDeliveryActive);
		Assert.False(TemporalSingleton<ProductsManager>.Me.AllProductsUnlocked);
		BackToMenu();
	}

	[Fact]
	public void ShelterSandboxUnlocksProductsRecipesAndBoosters()
	{
		Play(() => GameManager.Me.StartShelterSandbox("shelter"), GameState.ShelterSandbox);

		Assert.False(Game.CurrentShelterGameService.Tutorial.Active);
		Assert.True(Game.CurrentShelterGameService.Farm.BoostersUnlocked);
		Assert.True(TemporalSingleton<ProductsManager>.Me.AllProductsUnlocked);
		Assert.True(Game.CurrentGameService.DayFlow.IsDayStarted);
		Assert.True(TemporalSingleton<SandboxManager>.Me.IsInitialized);
		BackToMenu();
	}

	[Fact]
	public void FoodNetworkTimesTheSessionInMinutesToTheStarsTarget()
	{
		// The session length 7 is in minutes: 7 × 60 gives the 420 seconds of StartingTime, and 4
		// becomes the star target.
		Play(() => GameManager.Me.StartFoodNetwork("classic", 7, 4, useClassicRecipes: false, tutorial: true), GameState.FoodNetwork);
		EngineLoop.RunFrames(2);

		Assert.Equal(new[] { "foodnetwork" }, GameManager.Me.CurrentContentIDs);
		Assert.Equal(420f, FoodNetworkManager.StartingTime);
		Assert.Equal(4, StarsController.MaxStars);
		Assert.True(FoodNetworkUI.TutorialAtStart);
		Assert.True(FoodNetworkManager.Me.IsRunning);
		Assert.Equal(1000000f, PlayerStats.Me.Cash);
		Assert.True(TemporalSingleton<ProductsManager>.Me.AllProductsUnlocked);
		Assert.False(Game.CurrentGameService.DayFlow.IsDayStarted);
		BackToMenu();
	}

	[Fact]
	public void ChristmasDinnerKeepsItsData()
	{
		ChristmasDinnerData data = new ChristmasDinnerData();
		Play(() => GameManager.Me.StartChristmasDinner("classic", data), GameState.ChristmasDinner);

		Assert.Equal(new[] { "base", "foodnetwork" }, GameManager.Me.CurrentContentIDs);
		Assert.Same(data, ChristmasDinnerManager.Me.Data);
		Assert.Equal(1000000f, PlayerStats.Me.Cash);
		Assert.True(TemporalSingleton<SandboxManager>.Me.IsInitialized);
		BackToMenu();
	}

	[Theory]
	[InlineData(GameState.GallarixMode, "gallarix")]
	[InlineData(GameState.Leaderboards, "base,foodnetwork")]
	public void RecipeModesRunTheLeaderboardsOfTheirRecipe(GameState state, string content)
	{
		// Configurations may not exist before the game starts, hence the null-conditional. The
		// value is read again inside start, so the assertion compares the recipe actually passed.
		// Index 1 needs at least two recipes.
		Recipe recipe = Game.Configurations?.Common.Recipes.AllRecipes[1];
		Play(() =>
		{
			recipe = Game.Configurations.Common.Recipes.AllRecipes[1];
			if (state == GameState.GallarixMode)
				GameManager.Me.StartGallarixMode("classic", recipe);
			else
				GameManager.Me.StartLeaderboards("classic", recipe);
		}, state);
		EngineLoop.RunFrames(1);

		// The content string splits at commas, so "base,foodnetwork" expects those two ids in that
		// order.
		Assert.Equal(content.Split(','), GameManager.Me.CurrentContentIDs);
		Assert.Same(recipe, LeaderboardsManager.Me.CurrentRecipe);
		Assert.Equal(1000000f, PlayerStats.Me.Cash);
		Assert.False(TemporalSingleton<ProductsManager>.Me.AllProductsUnlocked);
		BackToMenu();
	}

	[Fact]
	public void FailedLeaderboardsDishShowsResultsWithNoProductsAndTheTimeToTheHundredth()
	{
		TestGame.Start();
		Recipe recipe = Game.Configurations.Common.Recipes.AllRecipes[0];
		GameManager.Me.StartLeaderboards("classic", recipe);
		TestGame.RunUntil(() => LeaderboardsUI.Me != null && LeaderboardsUI.Me.IsInitialized);
		// Twelve frames of 0.25 seconds make the 3 seconds that the summary shows as 0:03 with 00
		// hundredths.
		EngineLoop.RunFrames(12, 0.25f);
		WithoutErrors(() =>
		{
			// Serving the recipe as failed, with no dish object, must log nothing.
			RecipesManager.Me.ServeRecipe(recipe, null, failed: true);
			EngineLoop.RunFrames(2);
		});

		GUILeaderboardsSummary window = UnityEngine.Object.FindObjectOfType<GUILeaderboardsSummary>();
		Assert.Equal("0:03<cspace=-0.04em>.<size=26>00", window.transform.Find("Time").GetComponent<TextMeshProUGUI>().text);
		Assert.Equal("-", window.transform.Find("Tabs/Taste/Score").GetComponent<TextMeshProUGUI>().text);
		// Passing true includes inactive children, so no product button may exist at all.
		Assert.Empty(window.GetComponentsInChildren<GUILeaderboardsSummaryProductButton>(true));
	}

	[Theory]
	[InlineData("pizzeria", GameState.Pizza)]
	[InlineData("bakery", GameState.BakingSandbox)]
	[InlineData("shelter", GameState.Shelter)]
	public void SavedModeLoadsBackItsKitchenContentStateAndPacks(string kitchen, GameState state)
	{
		Play(() =>
		{
			if (state == GameState.Pizza) GameManager.Me.StartPizza(kitchen, false);
			if (state == GameState.BakingSandbox) GameManager.Me.StartBakingSandbox(kitchen);
			if (state == GameState.Shelter) GameManager.Me.StartShelter(kitchen, false, false);
		}, state);
		EngineLoop.RunFrames(2);
		List<string> content = GameManager.Me.CurrentContentIDs.ToList();
		Type service = Game.CurrentGameService.GetType();
		// Saves while the mode runs; the kitchen, state, content ids and service type recorded
		// above are compared after loading.
		Game.SaveLoadManager.Save("test");
		WithoutErrors(() =>
		{
			// Switches to the base sandbox in another kitchen first, so loading has to replace a
			// different running mode.
			GameManager.Me.StartBaseSandbox("classic");
			TestGame.RunUntil(() => GameManager.Me.GameState == GameState.Sandbox && GameManager.DuringGame);
			GameManager.Me.LoadGame(Game.SaveLoadManager.SavePath, false);
			TestGame.RunUntil(() => GameManager.Me.GameState == state && GameManager.DuringGame);
		});

		Assert.Equal((kitchen, state), (GameManager.Me.KitchenID, GameManager.Me.GameState));
		Assert.Equal(content, GameManager.Me.CurrentContentIDs);
		Assert.IsType(service, Game.CurrentGameService);
		Assert.True(Game.CurrentGameService.Initialized);
		// Of the three rows only the baking sandbox has every product unlocked.
		Assert.Equal(state == GameState.BakingSandbox, TemporalSingleton<ProductsManager>.Me.AllProductsUnlocked);
		if (state == GameState.Pizza)
			Assert.Equal(1, Game.CurrentPizzaGameService.PizzaTime.CurrentDay);
		if (state == GameState.BakingSandbox)
			Assert.True(TemporalSingleton<SandboxManager>.Me.IsInitialized);
		BackToMenu();
	}
}
