/*
 * Drives the pizza phone with scripted keyboard, mouse and gamepad input and checks its states,
 * notification pop-ups, orders list, pizza scoring, order history across a save, and the quests
 * overview. StartPizza is also used by PizzaMenuTests; it sets the static phone field that the
 * Find, Anim and OpenApp helpers read. Key and RightClick wait 0.4 s after each release, so the
 * next input reaches a phone whose animation has finished. Pizza builds a baked pizza in code and
 * Order builds a small order; together they feed OrdersSummaryManager.CollectOrderSummary without
 * anything being cooked in play.
 */
using System;
using System.IO;
using System.Linq;
using Baking.GUI.PhoneUI;
using Pizza;
using Pizza.GUI.PhoneUI;
using Rewired;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PizzaOrdersTests
{
	private static PhoneController phone;

	/// <summary>
	/// A pizza kitchen in play, its phone settled in the top bar, with every pizza recipe unlocked.
	/// </summary>
	internal static PizzaService StartPizza(bool sandbox = false)
	{
		TestGame.Pizza(sandbox);
		phone = PhoneController.Me;
		// Waits until the phone sits at the top bar with no animation lock, so each test's first
		// input starts from the same resting state.
		TestGame.RunUntil(() => phone.State == PhoneController.PhoneState.OnlyTopBar && !phone.AnimationLocked);
		Game.Configurations.Pizza.Recipes.AllRecipes.ForEach(recipe => Game.CurrentPizzaGameService.RecipesManager.UnlockRecipe(recipe, false));
		return Game.CurrentPizzaGameService;
	}

	/// <summary>
	/// Converts seconds to 60 fps frames with rounding: 0.05 s gives 3 frames, 0.02 s gives 1, 0.4
	/// s gives 24, and 1.6 s gives 96.
	/// </summary>
	private static void Frames(float seconds) => EngineLoop.RunFrames(Mathf.RoundToInt(seconds * 60f), 1f / 60f);

	/// <summary>
	/// Holds the key for the given seconds, releases it and waits out the phone's input lock.
	/// </summary>
	private static void Key(KeyCode key, float seconds = 0.05f)
	{
		InputState.SetKey(key, true);
		Frames(seconds);
		InputState.SetKey(key, false);
		// This wait lets the state change and its animation lock finish before the next input.
		Frames(0.4f);
	}

	private static void RightClick()
	{
		InputState.SetMouseButton(1, true);
		Frames(0.05f);
		InputState.SetMouseButton(1, false);
		Frames(0.4f);
	}

	private static bool Anim(string parameter) => phone.GetComponent<Animator>().GetBool(parameter);

	private static T Find<T>(string path) where T : Component => phone.transform.Find(path).GetComponent<T>();

	/// <summary>
	/// The launcher child index picks the app: 0 opens Orders and 1 opens Quests in these tests.
	/// </summary>
	private static void OpenApp(int index) => phone.transform.Find("Launcher").GetChild(index).GetComponent<Button>().onClick.Invoke();

	/// <summary>
	/// Every order from this helper asks for two of product 7000, one 7002, and sauce recipe 4;
	/// only the template id varies, and dough and size keep their defaults.
	/// </summary>
	private static PizzaOrder Order(int template) => new PizzaOrder { OrderId = template, Ingredients = { 7000, 7000, 7002 }, SauceRecipe = 4 };

	/// <summary>
	/// A baked small pizza with the order's sauce over 95 % of it, the toppings given and ham spread
	/// over its four quarters.
	/// </summary>
	internal static PizzaBase Pizza(params int[] toppings)
	{
		PizzaGenerator generator = new PizzaGenerator(Game.Configurations.Pizza.PizzaGenerator);
		PizzaBase pizza = generator.GenerateRawPizza(generator.GenerateDough(3, 1));
		pizza.BakeLevel = 1f;
		pizza.PizzaIngredientsComponent.PizzaSauceStats = new PizzaSauceStats { RecipeID = 4 };
		pizza.PizzaIngredientsComponent.IngredientsCoveringController.SauceRatio = 0.95f;
		foreach (int id in toppings.Concat(new[] { 7000, 7000, 7000, 7000 }))
		{
			ProductPart topping = new GameObject("Topping").AddComponent<ProductPart>();
			topping.stats = new ProductPartStats { productID = id, quantity = 20f };
			// The position comes from how many products are already attached: count 0 goes to
			// (0.1, 0.1), 1 to (-0.1, 0.1), 2 to (0.1, -0.1) and 3 to (-0.1, -0.1). Given toppings
			// are added first, so with one topping the four 7000s start at position 1 and wrap
			// back round to the first corner.
			int quarter = pizza.PizzaIngredientsComponent.AttachedProducts.Count;
			topping.transform.position = new Vector3(quarter % 2 == 0 ? 0.1f : -0.1f, quarter / 2 % 2 == 0 ? 0.1f : -0.1f, 0f);
			pizza.PizzaIngredientsComponent.AttachedProducts.Add(topping);
		}
		return pizza;
	}

	private static OrderSummaryData.ScoreType[] Scores(OrderSummaryData summary) => summary.Score.Select(cell => cell.Score).ToArray();

	[Fact]
	public void ToggleKeyTapsAndHoldsMoveThePhoneBetweenItsStatesOneAppAtATimeAndPinnedOrdersComeBack()
	{
		PizzaService pizza = StartPizza();
		Assert.True(Anim("OnlyTopBarB") && !phone.Active);
		// While V is held the state stays OnlyTopBar; the change happens on release.
		InputState.SetKey(KeyCode.V, true);
		Frames(0.05f);
		Assert.Equal(PhoneController.PhoneState.OnlyTopBar, phone.State);
		InputState.SetKey(KeyCode.V, false);
		Frames(0.02f);
		// A short tap opens the full view and starts an animation lock.
		Assert.True(phone.State == PhoneController.PhoneState.FullView && phone.Active && phone.AnimationLocked);
		Assert.True(Anim("FullViewB") && !Anim("OnlyTopBarB"));
		// This press comes right after the lock was seen set, and the state stays FullView; after
		// the 0.4 s wait, the next tap returns the phone to the top bar.
		Key(KeyCode.V, 0.1f);
		Assert.Equal(PhoneController.PhoneState.FullView, phone.State);
		Key(KeyCode.V);
		Assert.Equal(PhoneController.PhoneState.OnlyTopBar, phone.State);

		// Holding V for 1.6 s hides the phone and turns off phone scrolling. While hidden, a tap
		// does nothing; only AnimateHiddenToAny brings it back to the top bar.
		Key(KeyCode.V, 1.6f);
		Assert.True(phone.State == PhoneController.PhoneState.Hidden && Anim("HiddenB") && !Game.Input.PhoneScrollable);
		Key(KeyCode.V);
		Assert.Equal(PhoneController.PhoneState.Hidden, phone.State);
		phone.AnimateHiddenToAny();
		Frames(0.4f);
		Assert.Equal(PhoneController.PhoneState.OnlyTopBar, phone.State);

		pizza.OrdersManager.CurrentOrders.Add(Order(1));
		Key(KeyCode.V);
		OpenApp(0);
		// With Orders open, opening the second app is ignored, and its launcher button is
		// disabled.
		OpenApp(1);
		Assert.IsType<OrdersApp>(phone.CurrentApp);
		Assert.False(phone.transform.Find("Launcher").GetChild(1).GetComponent<MobileAppButton>().button.enabled);
		phone.GetComponentInChildren<ActiveOrdersPanel>().Rows[0].GetComponentInChildren<Button>().onClick.Invoke();
		Assert.IsType<OrderDetailsView>(phone.CurrentApp.CurrentView);
		// Space on an open order's details pins that order.
		Key(KeyCode.Space);
		Assert.Same(pizza.OrdersManager.CurrentOrders[0], phone.PinnedElement);
		// Closing to the top bar with an order pinned plays the pinned animation and swaps the
		// view to the archived details; reopening restores the live details and clears the app's
		// Pinned flag.
		Key(KeyCode.V);
		Assert.True(phone.State == PhoneController.PhoneState.OnlyTopBar && Anim("PinnedRecipeB"));
		Assert.IsType<ArchivedOrderDetailsView>(phone.CurrentApp.CurrentView);
		Assert.True(Find<Animator>("Apps/Orders").GetBool("Pinned"));
		Key(KeyCode.V);
		Assert.IsType<OrderDetailsView>(phone.CurrentApp.CurrentView);
		Assert.False(Find<Animator>("Apps/Orders").GetBool("Pinned"));
		// Each right click steps back one level: details, then the orders list, then no app in
		// full view, then the top bar.
		RightClick();
		Assert.IsType<OrdersView>(phone.CurrentApp.CurrentView);
		RightClick();
		Assert.True(phone.CurrentApp == null && phone.State == PhoneController.PhoneState.FullView);
		RightClick();
		Assert.Equal(PhoneController.PhoneState.OnlyTopBar, phone.State);
	}

	[Fact]
	public void CollectedOrdersPopUpOnThePhoneQueueMergeCountsAgeAndAreDroppedWhenThePhoneOpens()
	{
		PizzaService pizza = StartPizza();
		OrdersNotificationPanel panel = phone.GetComponentInChildren<OrdersNotificationPanel>(true);
		GameObject delivered = phone.transform.Find("Notifications/Delivered").gameObject;
		MobileApp quests = phone.Apps[1];
		// Collecting a summary pops the delivered notification, with the order's name, on a phone
		// moved to NotificationView.
		pizza.OrdersSummaryManager.CollectOrderSummary(Pizza(), Order(1));
		Frames(0.02f);
		Assert.True(phone.State == PhoneController.PhoneState.NotificationView && panel.Visible && delivered.activeSelf);
		Assert.True(Anim("BigNotifyB") && Anim("NotificationViewB"));
		Assert.Equal("pizza_order_vegetable", Find<AutoLocalizedTextMeshProUGUI>("Notifications/Delivered/Name").text);
		// Two queued counters for the same app merge, and the counter later shows 5, the newer
		// count, rather than their sum.
		panel.QueueNotification(new NotificationData { mobileApp = quests, count = 1 });
		panel.QueueNotification(new NotificationData { mobileApp = quests, count = 5 });

		// At 2.9 s the delivered pop-up is still up; by 3.6 s it has swapped to the counter
		// notification.
		Frames(2.9f);
		Assert.False(Anim("ReNotifyT"));
		Frames(0.7f);
		Assert.True(Anim("ReNotifyT") && !delivered.activeSelf && !Anim("BigNotifyB"));
		Assert.Equal("5", Find<Text>("Notifications/Main/Counter").text);
		// The counter pop-up then ages out and the phone returns to the top bar.
		Frames(3.1f);
		Assert.True(!panel.Visible && phone.State == PhoneController.PhoneState.OnlyTopBar);
		Frames(0.4f);
		// Of two deliveries collected back to back, the first order's name is the one shown.
		pizza.OrdersSummaryManager.CollectOrderSummary(Pizza(), Order(1));
		pizza.OrdersSummaryManager.CollectOrderSummary(Pizza(), Order(2));
		Frames(0.4f);
		Assert.True(panel.Visible && delivered.activeSelf);
		Assert.Equal("pizza_order_vegetable", Find<AutoLocalizedTextMeshProUGUI>("Notifications/Delivered/Name").text);
		// Opening the phone drops the pending notifications, and four seconds later it is still in
		// full view.
		Key(KeyCode.V);
		Assert.True(phone.State == PhoneController.PhoneState.FullView && !panel.Visible && !delivered.activeSelf);
		Frames(4f);
		Assert.Equal(PhoneController.PhoneState.FullView, phone.State);
	}

	[Fact]
	public void ACounterPopUpMergesIntoItsAppsCounterBehindADeliveredOneAndOpeningThePhoneMidSwapDropsTheSwap()
	{
		PizzaService pizza = StartPizza();
		OrdersNotificationPanel panel = phone.GetComponentInChildren<OrdersNotificationPanel>(true);
		MobileApp orders = phone.GetApp<OrdersApp>();
		Text counter = Find<Text>("Notifications/Main/Counter");
		pizza.OrdersSummaryManager.CollectOrderSummary(Pizza(), Order(1));
		pizza.OrdersSummaryManager.CollectOrderSummary(Pizza(), Order(2));
		panel.QueueNotification(new NotificationData { mobileApp = orders, count = 1 });
		panel.QueueNotification(new NotificationData { mobileApp = orders, count = 5 });
		// Waits until the merged counter is drawn, which happens behind the two delivered pop-ups.
		TestGame.RunUntil(() => !string.IsNullOrEmpty(counter.text));
		Assert.Equal("5", counter.text);

		// Standard error is redirected so that any error output produced while the phone opens
		// during the swap can be checked; the finally block restores it even if input fails.
		TextWriter stderr = Console.Error;
		StringWriter errors = new StringWriter();
		Console.SetError(errors);
		try
		{
			pizza.OrdersSummaryManager.CollectOrderSummary(Pizza(), Order(1));
			// 3.05 s lands inside the swap from the delivered pop-up, so the V tap opens the phone
			// mid-swap.
			Frames(3.05f);
			Key(KeyCode.V);
		}
		finally
		{
			Console.SetError(stderr);
		}
		Assert.True(phone.State == PhoneController.PhoneState.FullView && !panel.Visible);
		Assert.Equal("", errors.ToString());
	}

	[Fact]
	public void OrdersListShowsRowsWithIconsSwitchesTabsByButtonsAndGamepadAndShowsRerollsOfTheUnlockedPerk()
	{
		PizzaService pizza = StartPizza();
		pizza.OrdersManager.CurrentOrders.AddRange(new[] { Order(1), Order(2) });
		Key(KeyCode.V);
		OpenApp(0);
		Transform[] rows = phone.GetComponentInChildren<ActiveOrdersPanel>().Rows.Select(row => row.transform).ToArray();
		Image Icon(int row, string name) => rows[row].Find(name).GetComponent<Image>();
		string[] Icons(int row) => Enumerable.Range(0, 4).Where(i => Icon(row, "Ingredient" + i).gameObject.activeSelf).Select(i => Icon(row, "Ingredient" + i).sprite.name).ToArray();
		Assert.Equal(2, rows.Length);
		Assert.Equal("pizza_order_vegetable", rows[0].Find("Name").GetComponent<AutoLocalizedTextMeshProUGUI>().text);
		// Order 1 shows concrete dough, sauce and product icons at full white.
		Assert.Equal(("DoughClassicIcon", "SauceTomatoIcon", Color.white), (Icon(0, "Dough").sprite.name, Icon(0, "Sauce").sprite.name, Icon(0, "Ingredient0").color));
		Assert.Equal(new[] { "Product7000Icon", "Product7000Icon", "Product7002Icon" }, Icons(0));
		// Order 2's template has random parts, so its row shows grey category icons instead of
		// products.
		Assert.Equal(("CategoryDough", "CategorySauce", new Color(0.48f, 0.48f, 0.48f)), (Icon(1, "Dough").sprite.name, Icon(1, "Sauce").sprite.name, Icon(1, "Dough").color));
		Assert.Equal(new[] { "CategoryVegetables", "CategoryCheese" }, Icons(1));

		GameObject active = Find<ActiveOrdersPanel>("Apps/Orders/List/Active").gameObject, archived = Find<ArchivedOrdersPanel>("Apps/Orders/List/Archived").gameObject;
		Find<Button>("Apps/Orders/List/Tabs/Archived").onClick.Invoke();
		Assert.True(archived.activeSelf && !active.activeSelf);
		Joystick pad = JoystickState.Connect("Sony DualShock 4", new Guid(Game.Configurations.Common.InputManager.DualShockJoystickGUID));
		// Each button is pressed and released for 0.05 s; Cross and then L1 take the list from the
		// Archived tab back to Active.
		foreach (string button in new[] { "Cross", "L1" })
		{
			JoystickState.SetButton(pad, button, true);
			Frames(0.05f);
			JoystickState.SetButton(pad, button, false);
			Frames(0.05f);
		}
		Assert.True(active.activeSelf && !archived.activeSelf);

		// The reroll counter stays hidden until the reroll perk is unlocked, and after a use it
		// shows the perk's remaining uses.
		GameObject reroll = phone.transform.Find("Apps/Orders/List/Reroll").gameObject;
		Assert.False(reroll.activeSelf);
		SkillSystem.TryGetPerkStatic(out RerollOrderPizzaPerk perk);
		perk.Unlock();
		Assert.True(reroll.activeSelf);
		perk.Use();
		Assert.Equal(perk.UsageLeft.ToString(), reroll.GetComponent<TMPro.TMP_Text>().text);
	}

	[Fact]
	public void FinishedPizzaIsScoredOnSauceAndIngredientsUnlessTheDoughIsRawAndTheResultSetShowsStarsAndHoverTexts()
	{
		PizzaService pizza = StartPizza();
		OrderSummaryData Collect(PizzaBase pizzaBase, PizzaOrder order) => pizza.OrdersSummaryManager.CollectOrderSummary(pizzaBase, order);
		OrderSummaryData.ScoreType Gold = OrderSummaryData.ScoreType.Gold, Silver = OrderSummaryData.ScoreType.Silver, None = OrderSummaryData.ScoreType.None;
		// Matching sauce and toppings give Gold for both criteria. The extra 7002 topping is not
		// keyed in the ingredient scores, which list only 7000.
		OrderSummaryData perfect = Collect(Pizza(7002), Order(1));
		Assert.Equal(new[] { Gold, Gold }, Scores(perfect));
		var ingredients = (PizzaIngredientsScoring.OrderSummaryDataIngredientScoreCell)perfect.Score[1];
		Assert.Equal(new[] { 7000 }, ingredients.ingredientScores.Keys);
		Assert.All(ingredients.ingredientScores[7000], stage => Assert.True(stage.Value));

		PizzaOrder fiveHams = new PizzaOrder { OrderId = 1, Ingredients = { 7000, 7000, 7000, 7000, 7000 }, SauceRecipe = 6 };
		// The pizza has four 7000s against five ordered, and sauce 4 against 6 ordered. Each
		// criterion fails only its middle stage, and both drop to Silver.
		OrderSummaryData heavy = Collect(Pizza(), fiveHams);
		Assert.Equal(new[] { Silver, Silver }, Scores(heavy));
		Assert.Equal(new[] { true, false, true }, heavy.Score[0].StagesResult.Select(stage => stage.Value));
		Assert.Equal(new[] { true, false, true }, heavy.Score[1].StagesResult.Select(stage => stage.Value));
		// An order whose sauce recipe is -1 scores None on sauce.
		fiveHams.SauceRecipe = -1;
		Assert.Equal(None, Collect(Pizza(), fiveHams).Score[0].Score);

		// An unlisted topping scores None under the unwanted-ingredient key; once
		// MaxIngredientsScorePizzaPerk is unlocked, the same pizza gets Gold.
		var unwanted = (PizzaIngredientsScoring.OrderSummaryDataIngredientScoreCell)Collect(Pizza(7001), Order(1)).Score[1];
		Assert.Equal(None, unwanted.Score);
		Assert.Equal(new[] { 7001 }, unwanted.ingredientScores.Keys);
		Assert.Equal("Pizza_DLC_ingredientScoring_unwantedIngredientOnPizza", unwanted.ingredientScores[7001][0].Key);
		SkillSystem.TryGetPerkStatic(out MaxIngredientsScorePizzaPerk perk);
		perk.Unlock();
		Assert.Equal(Gold, Collect(Pizza(7001), Order(1)).Score[1].Score);

		PizzaBase raw = Pizza();
		// An unbaked pizza fails every component, and each stage of both criteria reports the
		// raw-pizza key.
		raw.BakeLevel = 0f;
		OrderSummaryData failed = Collect(raw, Order(1));
		Assert.True(failed.AllComponentsFailed());
		Assert.Equal(Enumerable.Repeat(("DLC_Pizza_ScoreCriterions_PizzaRaw", false), 3), failed.Score[0].StagesResult.Select(stage => (stage.Key, stage.Value)));
		Assert.All(((PizzaIngredientsScoring.OrderSummaryDataIngredientScoreCell)failed.Score[1]).ingredientScores[7000], stage => Assert.Equal("DLC_Pizza_ScoreCriterions_PizzaRaw", stage.Key));

		PizzaOrderResultSet set = phone.GetComponentInChildren<PizzaOrderResultSet>(true);
		PizzaOrderResultSet.ResultSetUIData sauce = new PizzaOrderResultSet.ResultSetUIData(heavy.Score[0]);
		// A Silver cell gives 2 stars and a null cell gives 0. The average of the Silver cell and
		// the perfect pizza's sauce cell comes out as 3.
		Assert.Equal((2, 0), (sauce.Stars, new PizzaOrderResultSet.ResultSetUIData(null).Stars));
		Assert.Equal(3, PizzaOrderResultSet.ResultSetUIData.GetAverageStarResult(new[] { sauce, new PizzaOrderResultSet.ResultSetUIData(perfect.Score[0]) }));
		set.SetData(sauce.Results);
		Assert.Equal(2, set.GetComponentInChildren<PizzaScoreUI>(true).Stars);
		// Hovering a result shows the popup with that stage's fail text, and leaving hides the
		// popup.
		set.ResultsSet[1].PointerEnter();
		Assert.Equal("DLC_Pizza_ScoreCriterions_HasCorrectSauceOnPizza_fail", Find<TMPro.TMP_Text>("Apps/Orders/Summary/Popup/Body").text);
		set.ResultsSet[1].PointerExit();
		Assert.False(Find<HoverPopup>("Apps/Orders/Summary/Popup").gameObject.activeSelf);
		// Passing null data to the result set throws InvalidDataSourceException.
		Assert.Throws<InvalidDataSourceException>(() => set.SetData(null));
	}

	[Fact]
	public void FinishedOrdersAreKeptWithTheirDayAndTheSaveKeepsTodaysOrdersOrTheMostRecentOnes()
	{
		PizzaService pizza = StartPizza();
		OrdersSummaryManager summaries = pizza.OrdersSummaryManager;
		// Eleven summaries are collected on day 1, and all eleven are in the archived save data.
		for (int i = 0; i < 11; i++)
			summaries.CollectOrderSummary(Pizza(), Order(1));
		Assert.True(summaries.GetHistory().All(summary => summary.Day == 1));
		Assert.Equal(11, summaries.GetArchivedOrdersSaveData().Count);

		// Ending the day and declining the custom menu moves play to day 2 once the next-day
		// coroutine finishes.
		pizza.PizzaDayFlow.EndDay();
		TestGame.RunUntil(() => PizzaSkillSystem.Me.transform.Find("DaySummary/Window").gameObject.activeSelf);
		PizzaSkillSystem.Me.transform.Find("DaySummary/Window/Continue").GetComponent<Button>().onClick.Invoke();
		TestGame.RunUntil(() => PizzaSkillSystem.Me.transform.Find("PizzaUI/CustomMenu").gameObject.activeSelf);
		PizzaSkillSystem.Me.transform.Find("PizzaUI/CustomMenu/Participation/Decline").GetComponent<Button>().onClick.Invoke();
		TestGame.RunUntil(() => !pizza.PizzaDayFlow.DuringNextDayCoroutine);
		summaries.CollectOrderSummary(Pizza(), Order(2));
		Assert.Equal(2, summaries.GetHistory().Last().Day);
		// After a quick save and continue, the service is fetched again, since the loaded game has
		// its own manager.
		SaveContinueTests.QuickSaveKey();
		SaveContinueTests.Continue();
		summaries = Game.CurrentPizzaGameService.OrdersSummaryManager;
		Assert.Equal(new[] { 1, 2 }, summaries.GetHistory().Select(summary => summary.Day).Distinct());
		// The twelve collected summaries come back as ten, still covering days 1 and 2, and the
		// day-2 entry keeps its Gold ingredient score.
		Assert.Equal(10, summaries.GetHistory().Count);
		Assert.Equal(OrderSummaryData.ScoreType.Gold, summaries.GetHistory().Last().Score[1].Score);
	}

	[Fact]
	public void QuestsOverviewRedrawsPrestigeHintsRerollsAndCategoriesWhileShownAndQuestCardsShowTheirQuest()
	{
		PizzaService pizza = StartPizza();
		var quests = Game.Configurations.Pizza.Quests.AllQuests;
		string Text(string path) => Find<TMPro.TMP_Text>("Apps/Quests/Overview/" + path).text;
		bool Shown(string path) => phone.transform.Find("Apps/Quests/Overview/" + path).gameObject.activeSelf;
		Key(KeyCode.V);
		OpenApp(1);
		Assert.True(Shown("MainHint") && !Shown("RerollHint"));
		// The overview redraws while shown: quest 0 gives 10 experience and fills the Speed bar
		// halfway at tier 0, and quest 4 hides the main hint and marks Base completed.
		pizza.QuestsManager.CompleteQuest(quests[0]);
		Assert.Equal(("10", "0"), (Text("Exp"), Text("Categories/Speed/Tier")));
		Assert.Equal(0.5f, Find<Image>("Apps/Quests/Overview/Categories/Speed").fillAmount);
		pizza.QuestsManager.CompleteQuest(quests[4]);
		Assert.True(!Shown("MainHint") && Shown("Categories/Base/Completed"));
		SkillSystem.TryGetPerkStatic(out RerollQuestPizzaPerk perk);
		perk.Unlock();
		Assert.True(Shown("RerollHint"));
		Assert.Equal(perk.UsageLeft.ToString(), Text("RerollHint/Value"));

		// Completing quest 1 shows its notification card, and the overview's Speed tier moves up
		// to 1.
		pizza.QuestsManager.CompleteQuest(quests[1]);
		Frames(0.02f);
		PizzaQuestNotificationElement card = Find<PizzaQuestNotificationElement>("Notifications/QuestUpper");
		Transform Card(string path) => card.transform.Find(path);
		Assert.Equal(("QuestSpeed", "QuestBarSpeed", "pizza_quest_1"), (Card("Icon").GetComponent<Image>().sprite.name, Card("Bar/Fill").GetComponent<Image>().sprite.name, Card("Text").GetComponent<AutoLocalizedTextMeshProUGUI>().text));
		Assert.Equal("DLC_Pizza_quests_perk + 10", Card("Reward/Value").GetComponent<AutoLocalizedTextMeshProUGUI>().text);
		Assert.Equal(("Tier0", "TierWhite1"), (Card("Tiers/Left").GetComponent<Image>().sprite.name, Card("Tiers/Right").GetComponent<Image>().sprite.name));
		Assert.Equal(3, card.transform.Find("Bar").childCount);
		Assert.False(Card("Tick").gameObject.activeSelf);
		Assert.Equal("1", Text("Categories/Speed/Tier"));
		// The tick appears and the fill reaches about 774 units wide, to one decimal place, only
		// after a second of frames, so both are animated.
		Frames(1f);
		Assert.True(Card("Tick").gameObject.activeSelf);
		Assert.Equal(774f, ((RectTransform)Card("Bar/Fill")).sizeDelta.x, 1);

		RightClick();
		// After the right click, a third completion brings experience to 25.
		pizza.QuestsManager.CompleteQuest(quests[2]);
		Assert.Equal("25", Text("Exp"));
	}

	[Fact]
	public void APressOverANotificationHeldPastThePhonesLockLeavesItOpen()
	{
		PizzaService pizza = StartPizza();
		pizza.OrdersSummaryManager.CollectOrderSummary(Pizza(), Order(1));
		Frames(0.4f);
		// With a delivered notification up, holding V for 0.5 s, longer than the phone's lock,
		// leaves the phone in full view on release.
		Key(KeyCode.V, 0.5f);
		Assert.Equal(PhoneController.PhoneState.FullView, phone.State);
	}
}
