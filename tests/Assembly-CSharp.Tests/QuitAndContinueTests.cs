/*
 * Plays a session, ends it with Application.Quit and boots again, checking what survives the
 * restart: a pizza day saved after its summary, and settings and hint flags written at quit.
 */
using System.IO;
using CS.Settings;
using Pizza;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class QuitAndContinueTests
{
	private static GameObject Kitchen(string path) => PizzaSkillSystem.Me.transform.Find(path).gameObject;

	[Fact]
	public void APizzaDaySavedAtItsEndIsContinuedAfterARestart()
	{
		PizzaService pizza = TestGame.Pizza();
		EngineLoop.RunFrames(310, 1f);
		KitchenObjectsTests.Click(Kitchen("Clock").transform.position);
		Kitchen("PizzaUI/SkipDay/Accept").GetComponent<Button>().onClick.Invoke();
		TestGame.RunUntil(() => Kitchen("DaySummary/Window").activeSelf);
		Kitchen("DaySummary/Window/Continue").GetComponent<Button>().onClick.Invoke();
		// Waits for the save file to exist before quitting, so the boot below has something to
		// load.
		TestGame.RunUntil(() => File.Exists(Game.SaveLoadManager.SavePath));
		Application.Quit();

		TestGame.Boot();
		GameManager.Me.LoadGame(Game.SaveLoadManager.SavePath, false);
		TestGame.RunUntil(() => GameManager.DuringGame);

		Assert.Equal(("pizzeria", GameState.Pizza), (GameManager.Me.KitchenID, GameManager.Me.GameState));
		// The continued pizza game resumes in the pizzeria on day 2.
		Assert.Equal(2, Game.CurrentPizzaGameService.PizzaTime.CurrentDay);
	}

	[Fact]
	public void SettingsAndHintFlagsChangedWhilePlayingAreKeptAtQuit()
	{
		TestGame.Career();
		// The settings window is not in this project; it would set the value so.
		INI.GlobalConfig.SetInt("video", "targetFPS", 144);
		Application.Quit();
		Assert.Contains("targetFPS=144", File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "settings.ini")));

		TestGame.Boot();
		// The Start hint raised during the career is still raised after the reboot.
		Assert.True(Hintorial.Me.Raised(HintorialType.Start));
	}
}
