/*
 * Opens two game windows in a started classic career and drives them through buttons, keys and
 * direct calls. The skill window is reached through a clock once the day has started, and is
 * checked for its list, focus and navigation, its point counter and its upgrades. The time-limit
 * window appears after a save is loaded in a fresh boot. It must lock the kitchen until its fade
 * ends, and declining it must relock the time perk and skill and hide the TV buttons.
 */
using System.Linq;
using CS.GUI;
using CS.GUI.TV;
using LanleTix;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class WindowsTests
{
	[Fact]
	public void SkillWindowOpensAtTheClockedDayEndListsAccessibleSkillsAndSpendsPointsOnUpgrades()
	{
		TestGame.Start();
		GameManager.Me.StartBaseCareer("classic");
		TestGame.RunUntil(() => GameManager.DuringGame && Game.CurrentGameService.DayFlow.IsDayStarted);
		// Clicking a placed clock during the day opens the skill screen.
		KitchenObjectsTests.Click(TestGame.Place<Clock>("Clock", new Vector3(0f, 0f, 4f)).transform.position);
		GuiSkillScreen window = Object.FindObjectOfType<GuiSkillScreen>();
		Assert.True(window.FullyVisible);
		GUISkillItem[] items = window.GetComponentsInChildren<GUISkillItem>();
		Text points = window.transform.Find("Points").GetComponent<Text>();
		Assert.Equal(new[] { 1, 2 }, items.Select(i => i.Skill.ID));
		// Down-navigation runs from the first item to the second, and the first item has no up
		// target, so it is the top of the list.
		Assert.Same(items[1].MyButton, items[0].MyButton.navigation.selectOnDown);
		Assert.Null(items[0].MyButton.navigation.selectOnUp);
		Assert.True(items[0].Selected);
		Assert.Same(items[0].gameObject, EventSystem.current.currentSelectedGameObject);
		Assert.Equal("2", points.text);
		Assert.Equal("Next day >", window.transform.Find("NextButton").GetComponent<AutoLocalizedTextMeshProUGUI>().text);

		// Space upgrades the selected first skill. That spends one of the 2 points and shows level
		// 1 of 3.
		InputState.SetKey(KeyCode.Space, true);
		EngineLoop.Step(0.02f);
		InputState.SetKey(KeyCode.Space, false);
		Assert.Equal(1, items[0].Skill.UpgradeLevel);
		Assert.Equal("1", points.text);
		Assert.Equal("1/3", items[0].transform.Find("Level").GetComponent<Text>().text);

		// Clicking the second item selects it and shows its description. With only one point left,
		// the upgrade action leaves that skill at level 0 and the point count at 1.
		items[1].MyButton.onClick.Invoke();
		Assert.True(items[1].Selected);
		Assert.Equal("More time for each recipe", items[1].transform.Find("Description").GetComponent<Text>().text);
		window.UpgradeSkillAction();
		Assert.Equal(0, items[1].Skill.UpgradeLevel);
		Assert.Equal("1", points.text);

		// Return closes the window.
		InputState.SetKey(KeyCode.Return, true);
		EngineLoop.Step(0.02f);
		Assert.False(window.gameObject.activeSelf);
	}

	[Fact]
	public void TimeLimitWindowLocksTheKitchenAndAppliesTheChoiceAfterTheFade()
	{
		TestGame.Start();
		GameManager.Me.StartBaseCareer("classic");
		TestGame.RunUntil(() => GameManager.DuringGame);
		// Saving and booting again in the same data folder, then loading, is the path that brings
		// up the time-limit window.
		Game.SaveLoadManager.Save("test");
		TestGame.Boot();
		GameManager.Me.LoadGame(Game.SaveLoadManager.SavePath, false);
		TestGame.RunUntil(() => GameManager.DuringGame);

		GUITimeConstraintSelection window = Game.UIFacade.GetComponentInChildren<GUITimeConstraintSelection>();
		KitchenInput input = Game.KitchenServices.KitchenInput;
		Assert.True(window.FullyVisible);
		Assert.True(input.IsLocked);
		Assert.False(input.PlayerMovementEnabled);
		Assert.True(Singleton<PhotoModeEffects>.Me.BlockPhotomode);
		Assert.True(Game.UIFacade.PauseMenuBlocked);
		Assert.False(Game.CurrentClassicGameService.Time.timeRunning);

		// Accepting makes recipe time constrained and starts the clock at once. The kitchen stays
		// locked until the 70 frames of fade have passed.
		window.transform.Find("Accept").GetComponent<Button>().onClick.Invoke();
		Assert.True(Game.CurrentClassicGameService.StandardTime.IsRecipeTimeConstrained);
		Assert.True(Game.CurrentClassicGameService.Time.timeRunning);
		Assert.True(input.IsLocked);
		EngineLoop.RunFrames(70);
		Assert.False(input.IsLocked);
		Assert.True(input.PlayerMovementEnabled);
		Assert.False(Game.UIFacade.PauseMenuBlocked);
		Assert.False(Singleton<PhotoModeEffects>.Me.BlockPhotomode);

		// A TV with reset and enhance buttons is built, with its private fields set by reflection,
		// so that declining can be seen hiding them.
		GameObject tv = new GameObject("TV");
		GameObject resetButton = new GameObject("Reset"), enhanceButton = new GameObject("Enhance");
		TVOrdersUI orders = tv.AddComponent<TVOrdersUI>();
		typeof(TVOrdersUI).GetField("resetButton", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(orders, resetButton);
		typeof(TVOrdersUI).GetField("enhanceButton", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(orders, enhanceButton);
		tv.AddComponent<TVUI>().orders = orders;
		// The nullable flag makes Assert.False fail unless RecipeTimeConstrainChanged actually
		// fires with false.
		bool? told = null;
		Game.CurrentClassicGameService.StandardTime.RecipeTimeConstrainChanged += value => told = value;
		Assert.True(SkillSystem.TryGetPerkStatic(out TimeEnhancerPerk timePerk));
		timePerk.Unlock();
		Assert.True(SkillSystem.TryGetSkillStatic(out LongerRecipeTime longerTime));
		longerTime.ForceSetUpgrade(1);

		Game.UIFacade.OpenTimeConstraintSelection();
		// Declining must relock the perk and the skill given above, hide both TV buttons and close
		// the window.
		window.transform.Find("Decline").GetComponent<Button>().onClick.Invoke();

		Assert.False(told);
		Assert.False(timePerk.IsUnlock);
		Assert.False(longerTime.IsUnlock);
		Assert.False(resetButton.activeSelf);
		Assert.False(enhanceButton.activeSelf);
		Assert.False(window.gameObject.activeSelf);
	}
}
