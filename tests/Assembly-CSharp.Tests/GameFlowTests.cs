/*
 * Follows the game manager through boot, the start of each game mode, saving and loading, and
 * pausing. Each mode start is followed by frames until GameManager.DuringGame. The asserts then
 * read mode state, loaded content packs, player stats and asset bundle reference counts.
 */
using System.Linq;
using DarkTonic.MasterAudio;
using LanleTix;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameFlowTests
{
	/// <summary>
	/// Starts a classic career at the given level, waits until in game, then runs two more frames.
	/// </summary>
	private static void StartCareer(int level, bool tutorial)
	{
		TestGame.Start();
		GameManager.Me.StartBaseCareer("classic", level, tutorial);
		TestGame.RunUntil(() => GameManager.DuringGame);
		EngineLoop.RunFrames(2);
	}

	[Fact]
	public void GameBootsIntoTheMainMenu()
	{
		TestGame.Start();

		Assert.Equal(GameState.Menu, GameManager.Me.GameState);
		Assert.Equal("Main Menu Scene", SceneManager.GetActiveScene().name);
		Assert.Equal(MusicManager.MusicMode.MainMenu, MusicManager.Me.CurrentMode);
		Assert.Null(Game.CurrentGameService);
	}

	[Fact]
	public void CareerStartsAtTheLevelAppliesTheDefaultSaveAndStartsTheDay()
	{
		// At level 2 the career has 2 skill points, fame level 2 and 240 fame, and the day starts
		// with time running.
		StartCareer(level: 2, tutorial: false);

		Assert.Equal(GameState.Career, GameManager.Me.GameState);
		Assert.Equal(new[] { "base" }, GameManager.Me.CurrentContentIDs);
		Assert.Equal("ClassicKitchen", SceneManager.GetActiveScene().name);
		Assert.True(Game.CurrentClassicGameService.Initialized);
		Assert.True(Game.KitchenServices.KitchenShown);
		Assert.Equal(2, TemporalSingleton<SkillSystem>.Me.SkillPoints);
		Assert.Equal(2, PlayerStats.Me.fameLevel);
		Assert.Equal(240, PlayerStats.Me.fame);
		Assert.True(Game.CurrentGameService.DayFlow.IsDayStarted);
		Assert.True(Game.CurrentClassicGameService.Time.timeRunning);
		Assert.False(Game.CurrentClassicGameService.StandardTime.IsRecipeTimeConstrained);
		Assert.True(SkillSystem.TryGetPerkStatic(out TimeEnhancerPerk timePerk));
		timePerk.Unlock();
		Assert.False(timePerk.IsUnlock);
		// The base bundle is referenced twice once the career is running.
		Assert.Equal(2, Game.AssetBundles.ReferenceCount("base"));
	}

	[Fact]
	public void CareerWithTutorialRunsTheTutorialInsteadOfStartingTheDay()
	{
		// With the tutorial on, the day is not started and fame stays 0.
		StartCareer(level: 0, tutorial: true);

		Assert.True(FirstPlayTutorial.Me.TutorialRunning);
		Assert.False(Game.CurrentGameService.DayFlow.IsDayStarted);
		Assert.Equal(0, PlayerStats.Me.fame);
	}

	[Fact]
	public void SandboxAndCookingSchoolSetTheirCashAndContent()
	{
		TestGame.Start();
		GameManager.Me.StartBaseSandbox("classic");
		TestGame.RunUntil(() => GameManager.DuringGame);

		Assert.Equal(GameState.Sandbox, GameManager.Me.GameState);
		// Sandbox adds the foodnetwork pack, 1,000,000 cash, all products and an initialized
		// sandbox manager. Switching to cooking school drops that pack, sets cash to 750 and tears
		// down the sandbox manager. The base bundle stays at 2 references.
		Assert.Equal(new[] { "base", "foodnetwork" }, GameManager.Me.CurrentContentIDs);
		Assert.Equal(1000000f, PlayerStats.Me.Cash);
		Assert.True(TemporalSingleton<ProductsManager>.Me.AllProductsUnlocked);
		Assert.True(TemporalSingleton<SandboxManager>.Me.IsInitialized);
		Assert.Equal(0, TemporalSingleton<SkillSystem>.Me.SkillPoints);

		GameManager.Me.StartCookSchool("classic");
		TestGame.RunUntil(() => GameManager.Me.GameState == GameState.CookingSchool && GameManager.DuringGame);

		Assert.Equal(new[] { "base" }, GameManager.Me.CurrentContentIDs);
		Assert.Equal(750f, PlayerStats.Me.Cash);
		Assert.False(TemporalSingleton<SandboxManager>.Me.IsInitialized);
		Assert.Equal(2, Game.AssetBundles.ReferenceCount("base"));
	}

	[Fact]
	public void SavedGameLoadsBackItsKitchenStateAndPacks()
	{
		StartCareer(level: 1, tutorial: false);
		SkillSystem skills = TemporalSingleton<SkillSystem>.Me;
		// Skill points and bought perk 3 are checked after a sandbox start has reset skill points
		// to 0, so the values can only come back from the save.
		skills.SkillPoints = 5;
		skills.SaveBoughtPerkID(3);
		Game.SaveLoadManager.Save("test");

		GameManager.Me.StartBaseSandbox("classic");
		TestGame.RunUntil(() => GameManager.Me.GameState == GameState.Sandbox && GameManager.DuringGame);
		Assert.Equal(0, TemporalSingleton<SkillSystem>.Me.SkillPoints);

		GameManager.Me.LoadGame(Game.SaveLoadManager.SavePath, false);
		TestGame.RunUntil(() => GameManager.Me.GameState == GameState.Career && GameManager.DuringGame);

		Assert.Equal("classic", GameManager.Me.KitchenID);
		Assert.Equal(new[] { "base" }, GameManager.Me.CurrentContentIDs);
		Assert.True(Game.CurrentClassicGameService.Initialized);
		SkillSystem loaded = TemporalSingleton<SkillSystem>.Me;
		Assert.Equal(5, loaded.SkillPoints);
		Assert.Equal(new[] { 3 }, loaded.GetBoughtPerksIDs());
		Assert.True(loaded.GetAllPerks().Single(p => p.ID == 3).IsUnlock);
	}

	[Fact]
	public void PauseCapturesAndRestoresTheTimeScale()
	{
		TestGame.Start();
		GameManager manager = GameManager.Me;
		Time.timeScale = 0.5f;

		// Pausing twice and unpausing once restores 0.5. The second PauseTime therefore doesn't
		// replace the saved scale with the 0 set by the first, and audio is paused as well.
		manager.PauseTime();
		manager.PauseTime();
		Assert.Equal(0f, Time.timeScale);
		Assert.True(GameManager.Paused);
		Assert.True(MasterAudio.EverythingPaused);
		manager.UnpauseTime();
		Assert.Equal(0.5f, Time.timeScale);
		Assert.False(GameManager.Paused);

		// PauseTimeScale leaves Paused false. After two calls, UnPauseTimeScale leaves the scale
		// at 1, not the 0.5 set before the earlier pause.
		manager.PauseTimeScale();
		manager.PauseTimeScale();
		Assert.False(GameManager.Paused);
		manager.UnPauseTimeScale();
		Assert.Equal(1f, Time.timeScale);
	}
}
