/*
 * Runs a started pizza kitchen through its day and checks the phase order, the end-of-day sequence
 * and next day, and the clock and its save. It also checks product unlocks across days, ambience
 * and oven effects, achievement and stat progress, and the dough generator. Kitchen finds objects
 * by path under the object holding PizzaSkillSystem, and Press clicks a button found that way.
 * Stat and Unlocked read the gaming platform's stats and achievements, which are read before
 * acting and compared by difference.
 */
using System;
using System.Collections.Generic;
using BC.GamingPlatforms;
using CS.GUI;
using DarkTonic.MasterAudio;
using Pizza;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PizzaDayTests
{
	private static PizzaService StartPizza() => TestGame.Pizza();

	/// <summary>
	/// Find gives null for a path that doesn't exist, so a wrong path fails with a null reference
	/// here.
	/// </summary>
	private static GameObject Kitchen(string path) => PizzaSkillSystem.Me.transform.Find(path).gameObject;

	private static void Press(string path) => Kitchen(path).GetComponent<Button>().onClick.Invoke();

	private static int Stat(string name) => GamingPlatformManager.StatsAchievements.GetStat(name);

	private static bool Unlocked(string achievement)
	{
		bool unlocked = false;
		// The platform call fills the flag by ref; it stays false unless the call sets it.
		GamingPlatformManager.StatsAchievements.IsAchievementUnlocked(achievement, ref unlocked);
		return unlocked;
	}

	[Fact]
	public void DayRunsItsPhasesAndTheEndOfDaySequenceStartsTheNextDay()
	{
		PizzaService pizza = StartPizza();
		PizzaDayFlowManager flow = pizza.PizzaDayFlow;
		List<PizzaDayPhase> phases = new List<PizzaDayPhase>();
		// The handler is added after start, so the opening PizzaTime phase isn't recorded.
		flow.OnPhaseChanged += phases.Add;
		int workedDays = Stat("PIZZA_WORKED_DAYS_COUNTER");
		Assert.Equal(PizzaDayPhase.PizzaTime, flow.Phase);

		// An open order keeps the day in overtime when the 300 seconds of pizza time run out; once
		// the orders are cleared, one more second moves it to free time.
		pizza.OrdersManager.CurrentOrders.Add(new PizzaOrder());
		EngineLoop.RunFrames(301, 1f);
		Assert.Equal(PizzaDayPhase.PizzaOverTime, flow.Phase);
		pizza.OrdersManager.CurrentOrders.Clear();
		EngineLoop.Step(1f);
		Assert.Equal(PizzaDayPhase.FreeTime, flow.Phase);

		Assert.True(flow.NextPhase());
		Assert.True(flow.DuringNextDayCoroutine);
		// While the day summary shows, the pause menu, clicks, standard actions and the mixer are
		// all blocked, and the day number hasn't changed.
		TestGame.RunUntil(() => Kitchen("DaySummary/Window").activeSelf);
		Assert.True(Game.UIFacade.PauseMenuBlocked);
		Assert.True(Game.KitchenServices.KitchenInput.ClickDisabled);
		Assert.True(ActionsManager.Me.StandardActionsAreLocked);
		Assert.True(MasterAudio.MixerMuted);
		Assert.True(flow.DuringNextDayCoroutine);
		Assert.Equal(1, pizza.PizzaTime.CurrentDay);

		Press("DaySummary/Window/Continue");
		// Continue moves to day 2 and writes the save while the coroutine still runs; every block
		// is lifted only when it ends.
		TestGame.RunUntil(() => pizza.PizzaTime.CurrentDay == 2);
		Assert.True(flow.DuringNextDayCoroutine);
		Assert.True(System.IO.File.Exists(Game.SaveLoadManager.SavePath));
		TestGame.RunUntil(() => !flow.DuringNextDayCoroutine);
		Assert.False(Game.UIFacade.PauseMenuBlocked || Game.KitchenServices.KitchenInput.ClickDisabled || ActionsManager.Me.StandardActionsAreLocked || MasterAudio.MixerMuted);
		Assert.Equal(new[] { PizzaDayPhase.PizzaOverTime, PizzaDayPhase.FreeTime, PizzaDayPhase.PizzaTime }, phases);
		// The worked-days counter grows by one per finished day.
		Assert.Equal(workedDays + 1, Stat("PIZZA_WORKED_DAYS_COUNTER"));
	}

	[Fact]
	public void ClockRunsFasterInPizzaTimeStandsInFreeTimeIsSavedAndEndsTheDayOnConfirmation()
	{
		PizzaService pizza = StartPizza();
		PizzaTimeManager time = pizza.PizzaTime;
		Assert.Equal(DateTime.Today.AddHours(12), time.CurrentDateTime);
		// Thirty real seconds move the clock ten minutes, so one second is twenty game seconds,
		// and 270 of the phase's 300 seconds remain.
		EngineLoop.RunFrames(30, 1f);
		Assert.Equal(DateTime.Today.AddHours(12).AddMinutes(10), time.CurrentDateTime);
		Assert.Equal(270f, time.SecondsTillEndOfPizzaPhase, 1);

		// The quick save holds this point in the day, which Continue loads back below.
		Game.SaveLoadManager.QuickSave();
		// 280 seconds pass the 270 left, so the day is in free time, where the clock stands still.
		EngineLoop.RunFrames(280, 1f);
		Assert.Equal(PizzaDayPhase.FreeTime, pizza.PizzaDayFlow.Phase);
		DateTime stopped = time.CurrentDateTime;
		EngineLoop.RunFrames(10, 1f);
		Assert.Equal(stopped, time.CurrentDateTime);

		Vector3 clock = Kitchen("Clock").transform.position;
		// Clicking the clock in free time opens the skip-day window; accepting closes it and
		// starts the next-day coroutine.
		KitchenObjectsTests.Click(clock);
		GameObject window = Kitchen("PizzaUI/SkipDay");
		Assert.True(window.activeSelf);
		Press("PizzaUI/SkipDay/Accept");
		Assert.False(window.activeSelf);
		Assert.True(pizza.PizzaDayFlow.DuringNextDayCoroutine);
		EngineLoop.RunFrames(5, 1f);
		// With clicks enabled again during that coroutine, the clock doesn't reopen the window.
		Game.KitchenServices.KitchenInput.EnableClick();
		KitchenObjectsTests.Click(clock);
		Assert.False(window.activeSelf);

		SaveContinueTests.Continue();
		pizza = Game.CurrentPizzaGameService;
		time = pizza.PizzaTime;
		Assert.Equal(PizzaDayPhase.PizzaTime, pizza.PizzaDayFlow.Phase);
		Assert.Equal(1, time.CurrentDay);
		Assert.Equal(270f, time.SecondsTillEndOfPizzaPhase, 1);
		// The loaded clock may differ from the saved one by up to 20 seconds.
		Assert.Equal(DateTime.Today.AddHours(12).AddMinutes(10), time.CurrentDateTime, TimeSpan.FromSeconds(20));
		EngineLoop.RunFrames(270, 1f);
		Assert.Equal(PizzaDayPhase.FreeTime, pizza.PizzaDayFlow.Phase);
	}

	[Fact]
	public void UnlockedProductsComeWithTheirConnectedAndSlicedOnesAndAreUsableTheNextDay()
	{
		StartPizza();
		PizzaProductsManager products = PizzaProductsManager.Me;
		Assert.False(Kitchen("Products/Product7002").activeSelf);
		Assert.True(products.IsProductUnlockedAndUsable(7000) && products.IsProductUnlockedAndUsable(7100));

		// Unlocking 7001 also unlocks 7002 and 7003 and shows their kitchen objects, but 7001
		// itself is usable only from the next day; 7000 and 7100 are usable from the start.
		products.UnlockProduct(7001);
		Assert.True(products.IsProductUnlocked(7003) && products.IsProductUnlocked(7002));
		Assert.True(Kitchen("Products/Product7002").activeSelf && Kitchen("Products/Product7003").activeSelf);
		Assert.False(products.IsProductUnlockedAndUsable(7001));
		Game.SaveLoadManager.QuickSave();
		// Keeps a copy of the day-one save, since the next-day sequence writes the save again.
		string saved = Game.SaveLoadManager.SavePath + ".day1";
		System.IO.File.Copy(Game.SaveLoadManager.SavePath, saved);

		Game.CurrentPizzaGameService.PizzaDayFlow.EndDay();
		TestGame.RunUntil(() => Kitchen("DaySummary/Window").activeSelf);
		Press("DaySummary/Window/Continue");
		TestGame.RunUntil(() => !Game.CurrentPizzaGameService.PizzaDayFlow.DuringNextDayCoroutine);
		Assert.True(products.IsProductUnlockedAndUsable(7001));
		// Restoring that copy and continuing gives 7001 unlocked but not usable again.
		System.IO.File.Copy(saved, Game.SaveLoadManager.SavePath, true);
		SaveContinueTests.Continue();
		products = PizzaProductsManager.Me;
		Assert.True(products.IsProductUnlocked(7001) && Kitchen("Products/Product7002").activeSelf);
		Assert.False(products.IsProductUnlockedAndUsable(7001));
		Assert.True(products.IsProductUnlockedAndUsable(7000) && products.IsProductUnlockedAndUsable(7100));
	}

	[Fact]
	public void AmbienceFollowsTheCellarAndTheOvenFollowsItsFuel()
	{
		StartPizza();
		EngineLoop.Step(0.1f);
		Assert.True(MasterAudio.IsSoundGroupPlaying("PizzaStreetAmbient"));
		MasterAudio.StopAllOfSound("PizzaMusic");
		// With the music stopped, it is playing again 241 seconds later.
		EngineLoop.RunFrames(241, 1f);
		Assert.True(MasterAudio.IsSoundGroupPlaying("PizzaMusic"));

		float volume = MasterAudio.GetGroupVolume("PizzaStreetAmbient");
		// At a height of -0.75 the street ambience drops to half its volume and comes back when
		// the player returns to the origin.
		Player.Me.transform.position = new Vector3(0f, -0.75f, 0f);
		EngineLoop.Step(0.1f);
		Assert.Equal(volume * 0.5f, MasterAudio.GetGroupVolume("PizzaStreetAmbient"), 3);
		Player.Me.transform.position = Vector3.zero;
		EngineLoop.Step(0.1f);
		Assert.Equal(volume, MasterAudio.GetGroupVolume("PizzaStreetAmbient"), 3);

		Transform oven = Kitchen("Oven").transform;
		// With fuel burning at 0 per second the oven keeps 50 fuel. That shows the small fire
		// only, light at 1, an emission green of 0.125 and fire sound at 0.25.
		TestGame.Set(oven.GetComponent<PizzaOven>(), "fuelBurntPerSecond", 0f);
		oven.GetComponent<PizzaOven>().CurrentFuel = 50f;
		EngineLoop.RunFrames(3, 1f);
		Assert.True(oven.Find("SmallFire").gameObject.activeSelf);
		Assert.False(oven.Find("BigFire").gameObject.activeSelf);
		Assert.Equal(1f, oven.Find("Light").GetComponent<Light>().intensity, 3);
		Assert.Equal(0.125f, oven.GetComponent<Renderer>().material.GetColor("_EmissionColor").g, 3);
		Assert.True(MasterAudio.IsSoundGroupPlaying("PizzaOvenFire"));
		Assert.Equal(0.25f, MasterAudio.GetGroupVolume("PizzaOvenFire"), 3);
		// Setting fuel to 0 takes effect without a frame step: the small fire goes out and the
		// fire sound drops to 0.
		oven.GetComponent<PizzaOven>().CurrentFuel = 0f;
		Assert.False(oven.Find("SmallFire").gameObject.activeSelf);
		Assert.Equal(0f, MasterAudio.GetGroupVolume("PizzaOvenFire"));
	}

	[Fact]
	public void OrdersRerollsQuestsAndDayEndsAdvanceAchievementsUpToThePlatinumOne()
	{
		PizzaService pizza = StartPizza();
		int served = Stat("PIZZA_SERVED_PIZZAS_COUNTER");
		PizzaOrder order = new PizzaOrder { OrderId = 1, Ingredients = { 7000, 7000, 7002 }, SauceRecipe = 4 };
		List<PizzaQuest> quests = Game.Configurations.Pizza.Quests.AllQuests;
		// The speed quest achievement needs both of the first two quests; the fourth quest unlocks
		// the challenge ones.
		pizza.QuestsManager.CompleteQuest(quests[0]);
		Assert.False(Unlocked("PIZZA_QUESTS_Speed"));
		pizza.QuestsManager.CompleteQuest(quests[1]);
		Assert.True(Unlocked("PIZZA_QUESTS_Speed"));
		Assert.False(Unlocked("PIZZA_QUESTS_ALL"));
		pizza.QuestsManager.CompleteQuest(quests[3]);
		Assert.True(Unlocked("PIZZA_QUESTS_CHALLENGE_Quality") && Unlocked("PIZZA_CHALLENGE_QUESTS_ALL"));
		for (int i = 0; i < 10; i++)
		{
			PizzaBase pizzaBase = PizzaOrdersTests.Pizza(7002);
			// Only the first pizza is unbaked. The streak achievement is expected from the fifth
			// pizza (i = 4) and the perfect-orders one from the sixth; the ten-a-day and served
			// ones come at the tenth.
			pizzaBase.BakeLevel = i == 0 ? 0f : 1f;
			pizza.OrdersSummaryManager.CollectOrderSummary(pizzaBase, order);
			if (i == 0)
				Assert.False(Unlocked("PIZZA_ORDER_CLASSIC") || Unlocked("PIZZA_VEGETABLES"));
			Assert.Equal(i >= 4, Unlocked("PIZZA_PERFECT_ORDER_STREAK"));
			Assert.Equal(i >= 5, Unlocked("PIZZA_PERFECT_ORDERS"));
			Assert.Equal(i == 9, Unlocked("PIZZA_TEN_IN_A_DAY") && Unlocked("PIZZA_SERVED_PIZZAS"));
		}
		Assert.Equal(served + 10, Stat("PIZZA_SERVED_PIZZAS_COUNTER"));
		Assert.True(Unlocked("PIZZA_FAILED_ORDER") && Unlocked("PIZZA_ORDER_CLASSIC") && Unlocked("PIZZA_VEGETABLES"));

		int rerolls = Stat("PIZZA_REROLL_ORDERS_COUNTER");
		// The order is added to the current ones before it is rerolled, and the reroll counter
		// grows by one.
		pizza.OrdersManager.CurrentOrders.Add(order);
		pizza.OrdersManager.RerollOrder(order, new PizzaOrder());
		Assert.Equal(rerolls + 1, Stat("PIZZA_REROLL_ORDERS_COUNTER"));

		// Unlocks every achievement listed in the platform settings except PIZZA_AMELINIUM, which
		// a quest reroll and three frames then unlock.
		foreach (GPSettingsEntry entry in GamingPlatformManager.Settings.GetEntries(GPSettingsType.Achievements))
			if (entry.gameKey != "PIZZA_AMELINIUM")
				GamingPlatformManager.StatsAchievements.UnlockAchievement(entry.gameKey);
		Assert.False(Unlocked("PIZZA_AMELINIUM"));
		pizza.QuestsManager.RerollQuest(quests[2]);
		EngineLoop.RunFrames(3, 1f);
		Assert.True(Unlocked("PIZZA_AMELINIUM"));
	}

	[Fact]
	public void GeneratorMakesDoughOfTheIngredientsTypeAndThePizzaOfThatDough()
	{
		StartPizza();
		PizzaGenerator generator = new PizzaGenerator(Game.Configurations.Pizza.PizzaGenerator);
		// Dough 3 at volume 2 is classic and weighs 500, with a 0.6 share of 7100. The raw pizza
		// shares its stats object and takes the medium classic material.
		PizzaDough dough = generator.GenerateDough(3, 2);
		Assert.Equal("Classic", dough.PizzaDoughStats.DoughType);
		Assert.Equal(500f, dough.PizzaDoughStats.Weight);
		Assert.Equal(0.6f, dough.PizzaDoughStats.IngredientShares[7100], 3);
		Assert.Equal(2, dough.VolumeLevel);
		PizzaBase pizzaBase = generator.GenerateRawPizza(dough);
		Assert.Same(dough.PizzaDoughStats, pizzaBase.PizzaDoughStats);
		Assert.Equal("PizzaClassicMedium", pizzaBase.GetComponent<Renderer>().material.name);
		Assert.Equal(dough.GetDoughColor(), pizzaBase.DoughColor);
		Assert.Equal(2, pizzaBase.VolumeLevel);

		// The 7000 entry is left out of the weight, giving 100 + 100 = 200, unless
		// includeDangerousObject is set, which gives 250.
		Dictionary<int, float> ingredients = new Dictionary<int, float> { { 7102, 100f }, { 7101, 100f }, { 7000, 50f } };
		Assert.Equal("Wholegrain", generator.GenerateDough(ingredients, 1).PizzaDoughStats.DoughType);
		Assert.Equal(200f, generator.GenerateDough(ingredients, 1).PizzaDoughStats.Weight);
		Assert.Equal(250f, generator.GenerateDough(ingredients, 1, includeDangerousObject: true).PizzaDoughStats.Weight);
		// Volumes 0 and 4 and the unknown id 99 give no dough.
		Assert.Null(generator.GenerateDough(3, 0));
		Assert.Null(generator.GenerateDough(3, 4));
		Assert.Null(generator.GenerateDough(99, 1));
	}
}
