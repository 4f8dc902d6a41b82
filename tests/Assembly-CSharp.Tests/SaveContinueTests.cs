/*
 * Saves made through the game's own save calls, continued after a restart as the main menu's
 * continue does: the game started again in the same persistent folder and the save loaded.
 */
using System;
using System.Linq;
using CS.GUI;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SaveContinueTests
{
	/// <summary>
	/// Boots again and loads the save. sceneObjects runs on every scene load except the loading
	/// helper scene, so objects a test built by hand exist again in the loaded kitchen, where their
	/// saved state can be checked.
	/// </summary>
	internal static void Continue(Action sceneObjects = null)
	{
		TestGame.Boot();
		UnityEngine.Events.UnityAction<Scene, LoadSceneMode> placed = (scene, mode) => { if (scene.name != "SceneLoadingHelper") sceneObjects?.Invoke(); };
		SceneManager.sceneLoaded += placed;
		GameManager.Me.LoadGame(Game.SaveLoadManager.SavePath, false);
		TestGame.RunUntil(() => GameManager.DuringGame);
		// Unsubscribing keeps the handler from firing on scene loads in later tests.
		SceneManager.sceneLoaded -= placed;
	}

	/// <summary>
	/// F5 is held for one 0.02 s step and released for another, so the key is seen pressed once.
	/// </summary>
	internal static void QuickSaveKey()
	{
		InputState.SetKey(KeyCode.F5, true);
		EngineLoop.Step(0.02f);
		InputState.SetKey(KeyCode.F5, false);
		EngineLoop.Step(0.02f);
	}

	private static Stack PlateStack()
	{
		Stack stack = TestGame.Place<Stack>("PlateStack", new Vector3(0f, 0f, 1.5f));
		// Overwrites the stack's serialized fields so that it hands out containers of id 1.
		JsonUtility.FromJsonOverwrite("{\"type\": \"Container\", \"idToCreate\": 1}", stack);
		return stack;
	}

	[Fact]
	public void CareerKeepsFameStacksAndTheDeclinedTimeLimit()
	{
		TestGame.Start();
		GameManager.Me.StartBaseCareer("classic", levelStart: 2);
		TestGame.RunUntil(() => GameManager.DuringGame);
		EngineLoop.Step(0.02f);
		Stack stack = PlateStack();
		// Two clicks on the stack leave countOfPutoff at 1 and fame non-zero.
		KitchenObjectsTests.Click(stack.transform.position);
		KitchenObjectsTests.Click(stack.transform.position);
		int fame = PlayerStats.Me.fame;
		Assert.Equal(1, stack.countOfPutoff);
		Assert.NotEqual(0, fame);
		QuickSaveKey();

		// Continued once with nothing recreated, fame is restored. Continued again with the stack
		// rebuilt on load, the stack's count is restored as well.
		Continue();
		Assert.Equal(fame, PlayerStats.Me.fame);
		Continue(() => stack = PlateStack());
		Assert.True(Game.CurrentGameService.DayFlow.IsDayStarted);
		Assert.Equal((fame, 2), (PlayerStats.Me.fame, PlayerStats.Me.fameLevel));
		Assert.Equal(1, stack.countOfPutoff);
		// The career loads without the declined time limit. No limit prompt appears, the pause
		// menu is not blocked, the longer-time skill is disabled, and the time-enhancer perk stays
		// locked after Unlock.
		Assert.False(Game.CurrentClassicGameService.StandardTime.IsRecipeTimeConstrained);
		Assert.Null(Game.UIFacade.GetComponentInChildren<GUITimeConstraintSelection>(true));
		Assert.False(Game.UIFacade.PauseMenuBlocked);
		Assert.True(SkillSystem.TryGetSkillStatic(out LongerRecipeTime skill) && skill.IsDisabled);
		SkillSystem.TryGetPerkStatic(out TimeEnhancerPerk perk);
		perk.Unlock();
		Assert.False(perk.IsUnlock);
	}

	[Fact]
	public void CookingSchoolKeepsItsCash()
	{
		TestGame.Start();
		GameManager.Me.StartCookSchool("classic");
		TestGame.RunUntil(() => GameManager.DuringGame);
		QuickSaveKey();

		Continue();
		// The cooking school resumes at 750 cash.
		Assert.Equal((GameState.CookingSchool, 750f), (GameManager.Me.GameState, PlayerStats.Me.Cash));
	}

	[Fact]
	public void PizzaDayEndKeepsQuestsPrestigeAndTheCustomMenuChoice()
	{
		Pizza.PizzaService pizza = TestGame.Pizza();
		var quests = Game.Configurations.Pizza.Quests.AllQuests;
		// Quests 0 and 4 are completed directly so prestige is non-zero before the day ends.
		pizza.QuestsManager.CompleteQuest(quests[0]);
		pizza.QuestsManager.CompleteQuest(quests[4]);
		int prestige = pizza.PlayerStats.Prestige;
		Assert.NotEqual(0, prestige);
		pizza.PizzaDayFlow.EndDay();
		Transform kitchen = Pizza.PizzaSkillSystem.Me.transform;
		TestGame.RunUntil(() => kitchen.Find("DaySummary/Window").gameObject.activeSelf);
		kitchen.Find("DaySummary/Window/Continue").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
		TestGame.RunUntil(() => kitchen.Find("PizzaUI/CustomMenu").gameObject.activeSelf);
		// Declining the custom menu is the choice the continued game has to keep: introduced and
		// picking finished, yet the menu disabled.
		kitchen.Find("PizzaUI/CustomMenu/Participation/Decline").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
		// No quick save is made here. Continue loads what the day change has written, so the test
		// waits for the next-day coroutine to end.
		TestGame.RunUntil(() => !pizza.PizzaDayFlow.DuringNextDayCoroutine);

		Continue();
		pizza = Game.CurrentPizzaGameService;
		Assert.Equal((2, true), (pizza.PizzaTime.CurrentDay, pizza.PizzaDayFlow.IsDayStarted));
		Assert.Equal(new[] { quests[0].Id, quests[4].Id }, pizza.QuestsManager.CompletedQuests.Select(quest => quest.Id));
		Assert.Equal(prestige, pizza.PlayerStats.Prestige);
		Assert.True(pizza.CustomMenuService.WasAlreadyIntroduced && pizza.CustomMenuService.MenuItemsManager.IsPickingMenuFinished);
		Assert.False(pizza.CustomMenuService.IsMenuEnabled);
	}

	[Fact]
	public void BakeryKeepsItsStartedDayTheCakesOnItsTrayAndTheCakeInItsForm()
	{
		// The Slot1 pour is stacked onto the 1200 ml tin cake set on the tray, while the Slot2
		// pour stays in its form.
		BakingTests.StartBaking();
		Baking.Cake top = BakingTests.Pour("CookieSheet/Slot1", (906, 36f));
		Baking.Cake cake = BakingTests.PickTinCake(1200f);
		KitchenObjectsTests.Click(BakingTests.FreeTraySpot);
		BakingTests.Pour("CookieSheet/Slot2", (907, 20f));
		KitchenObjectsTests.Click(top.transform.position);
		ActionsManager.Me.Drop(cake.transform.Find("Stack").GetComponent<SpawnPoint>());
		Assert.Same(top, cake.StackingComponent.StackedCake);
		QuickSaveKey();

		Continue();
		Assert.True(Game.CurrentGameService.DayFlow.IsDayStarted);
		Baking.Cake[] cakes = UnityEngine.Object.FindObjectsOfType<Baking.Cake>();
		cake = Assert.Single(cakes, found => found.OwnerSpawnPoint == BakingTests.Tray);
		// After loading, the tray cake keeps 1200 ml and 4 portions, with the 36 ml cake still
		// stacked on it.
		Assert.Equal((1200f, 4f), (cake.MillilitersVolume, cake.CurrentPortionCount));
		Assert.Equal(36f, cake.StackingComponent.StackedCake.MillilitersVolume);
		Baking.Cake inForm = Assert.Single(cakes, found => found.IsInForm);
		// The form cake returns to Slot2 of the sheet, and that slot points back at it.
		Assert.Equal(("CookieSheet/Slot2", 20f), (inForm.Slot.transform.parent.name + "/" + inForm.Slot.name, inForm.MillilitersVolume));
		Assert.Same(inForm, inForm.Slot.CurrentCake);
	}

	[Fact]
	public void PizzaTrayKeepsItsGramsAndItsDrawerSlotWhichFollowsTheDrawer()
	{
		TestGame.Pizza();
		// The crate is built by a lambda so the same setup can run again inside Continue's
		// scene-load callback.
		System.Func<Stack> crate = () => CareerTests.Crate(7000, new Vector3(0f, 0f, 6f));
		PizzaMakingTests.StockTray(crate(), 1);
		// The drawer is toggled before saving. After loading, its slot collider is enabled and the
		// tray keeps product 7000 at 100 g.
		ToggleDrawer();
		QuickSaveKey();

		Continue(() => crate());
		EngineLoop.Step(0.02f);
		Pizza.BemarBase tray = Assert.IsType<Pizza.BemarBase>(Slot().spawn);
		Assert.Equal((7000, 100f), (tray.BemarContains.CurrentContainsID, tray.BemarContains.CurrentGramsWeight));
		Assert.True(Slot().GetComponent<BoxCollider>().enabled);
	}

	private static SpawnPoint Slot() => Pizza.PizzaSkillSystem.Me.transform.Find("DecorationStand/BemarsFrame/Drawer/Slot0").GetComponent<SpawnPoint>();

	private static void ToggleDrawer()
	{
		// Puts the camera one unit above the frame, pitched 90° about x so it looks straight down,
		// then holds V for 30 steps of 0.02 s.
		FpsCamera.Me.transform.position = Pizza.PizzaSkillSystem.Me.transform.Find("DecorationStand/BemarsFrame").position + Vector3.up;
		FpsCamera.Me.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
		EngineLoop.Step(0.02f);
		InputState.SetKey(KeyCode.V, true);
		EngineLoop.RunFrames(30, 0.02f);
		InputState.SetKey(KeyCode.V, false);
	}

	[Fact]
	public void ACareerStartedAfterAnotherHasNotStartedItsDayYet()
	{
		TestGame.Career();
		EngineLoop.Step(0.02f);
		Assert.True(Game.CurrentGameService.DayFlow.IsDayStarted);
		// Starting a tutorial career right after a running one leaves the new career's day not
		// started.
		GameManager.Me.StartBaseCareer("classic", tutorial: true);
		TestGame.RunUntil(() => GameManager.DuringGame);
		EngineLoop.Step(0.02f);
		Assert.False(Game.CurrentGameService.DayFlow.IsDayStarted);
	}
}
