/*
 * Drives the classic career through its daily quests. One helper starts a career on a chosen day,
 * and another ends a recipe with a crafted score so that order quests are checked after each dish.
 * Tests cover quests completed by stats, upgrades and served dishes, and inverse quests that fail
 * once their event happens. They also cover the panel listing the day's quests. Quests are looked
 * up by type, and each asserted type must occur exactly once among the day's quests.
 */
using System.Linq;
using CS.DailyQuests;
using CS.GUI;
using Recipes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DailyQuestsTests
{
	/// <summary>
	/// DayNum is set one below the wanted day before PrepareDay and StartDay run. The manager
	/// returned is the one the classic game service holds after the day starts.
	/// </summary>
	private static DailyQuestsManager StartCareerDay(int day)
	{
		TestGame.Start();
		GameManager.Me.StartBaseCareer("classic");
		TestGame.RunUntil(() => GameManager.DuringGame);
		EngineLoop.RunFrames(2);
		PlayerStats.Me.DayNum = day - 1;
		Game.CurrentGameService.DayFlow.PrepareDay();
		Game.CurrentGameService.DayFlow.StartDay();
		return Game.CurrentClassicGameService.DailyQuests;
	}

	/// <summary>
	/// Builds a score for recipeId on the current day with one component whose taste weight and
	/// technical score are both 1, so only tasteScore varies. It then hands the score to
	/// RecipesManager.EndRecipe as a finished order.
	/// </summary>
	private static RecipeScoreData Serve(int recipeId, float time, int stars, float serveTime = 0f, float tasteScore = 1f)
	{
		RecipeScoreData dish = new RecipeScoreData(new Recipe { ID = recipeId }) { dayNum = PlayerStats.Me.DayNum, time = time, stars = stars, serveTime = serveTime };
		ComponentDetailedScore component = new ComponentDetailedScore();
		component.ComponentBasicData.tasteScoreWeight = 1f;
		component.ComponentBasicData.finalTasteScore = tasteScore;
		component.ComponentBasicData.finalTechnicalScore = 1f;
		dish.dishComponentsScores.Add(component);
		RecipesManager.Me.EndRecipe(dish);
		return dish;
	}

	/// <summary>
	/// Single throws if the day has no quest of type T or more than one.
	/// </summary>
	private static T Quest<T>(DailyQuestsManager quests) => quests.CurrentQuests.OfType<T>().Single();

	[Fact]
	public void PlainQuestsCompleteOnCashFameCookingPointsUpgradesAndServeTimes()
	{
		DailyQuestsManager quests = StartCareerDay(1);
		PlayerStats.Me.ChangeCash(50f, PlayerStats.CashType.CREDIT);
		PlayerStats.Me.ChangeFame(10f);
		// 29 points leave the cooking points quest open. The extra point reaches the 30 its
		// description asks for, and CheckDayQuests then returns 3, covering the cash, fame and
		// points quests.
		PlayerStats.Me.AddCookingPoints(29f);
		Assert.False(Quest<GetCookingPointsQuest>(quests).CheckIfCompleted());
		PlayerStats.Me.AddCookingPoints(1f);
		Assert.Equal(3, quests.CheckDayQuests());
		Assert.True(Quest<EarnSomeMoneyQuest>(quests).UIRepresentation.Finished);

		// Ending the day and starting the next brings in that day's quests.
		Game.CurrentGameService.DayFlow.EndDay();
		Game.CurrentGameService.DayFlow.PrepareDay();
		Game.CurrentGameService.DayFlow.StartDay();
		Assert.False(Quest<UpgradeRecipeQuest>(quests).Completed);
		RecipesManager.Me.UpgradeRecipe(new Recipe { ID = 1 });
		Assert.True(Quest<UpgradeRecipeQuest>(quests).Completed);
		// A dish with time 61 makes the no-overtime quest fail. The delivery quest is still open
		// after the serveTime 130 dish and complete after the serveTime 160 one.
		Serve(1, 60f, 2, serveTime: 0f);
		Serve(1, 61f, 2, serveTime: 50f);
		Assert.False(Quest<NoOvertimeDishesQuest>(quests).CheckIfCompleted());
		Serve(1, 30f, 2, serveTime: 130f);
		Assert.False(Quest<DeliverDishesWithinTimeQuest>(quests).Completed);
		Serve(1, 30f, 2, serveTime: 160f);
		Assert.True(Quest<DeliverDishesWithinTimeQuest>(quests).Completed);
	}

	[Fact]
	public void NoOvertimeQuestOverlooksAnEarlierDaysOvertimeDish()
	{
		DailyQuestsManager quests = StartCareerDay(1);
		// The day-1 dish with time 61 doesn't count against day 2's no-overtime quest.
		Serve(1, 61f, 2);
		Game.CurrentGameService.DayFlow.EndDay();
		Game.CurrentGameService.DayFlow.PrepareDay();
		Game.CurrentGameService.DayFlow.StartDay();
		Assert.True(Quest<NoOvertimeDishesQuest>(quests).CheckIfCompleted());
	}

	[Fact]
	public void OrderQuestsAreCheckedAsEachOrderFinishes()
	{
		DailyQuestsManager quests = StartCareerDay(3);
		Assert.Equal("Serve dishes of 4 stars", Quest<GiveOutDishWithScoreQuest>(quests).GetDescription());
		// A stars value of 7 doesn't complete the quest described as "4 stars", while 8 does. The
		// give-out quest is done after two dishes. The time-left quest finishes only with the
		// third dish (time 70), after times 30 and 71 didn't.
		Serve(1, 30f, 8);
		Assert.False(Quest<GiveOutDishesQuest>(quests).Completed);
		Assert.False(Quest<GiveOutDishWithTimeLeft>(quests).Completed);
		Serve(2, 71f, 7);
		Assert.True(Quest<GiveOutDishesQuest>(quests).Completed);
		Assert.False(Quest<GiveOutDishWithScoreQuest>(quests).Completed);
		Assert.False(Quest<GiveOutDishWithTimeLeft>(quests).Completed);
		Serve(2, 70f, 8);
		Assert.True(Quest<GiveOutDishWithScoreQuest>(quests).Completed);
		Assert.True(Quest<GiveOutDishWithTimeLeft>(quests).Completed);

		quests = StartCareerDay(4);
		Serve(1, 30f, 8, tasteScore: 1f);
		Assert.False(Quest<PerfectTasteQuest>(quests).Completed);
		Serve(1, 30f, 8, tasteScore: 0.999f);
		Assert.True(Quest<PerfectTasteQuest>(quests).Completed);
		Assert.False(Quest<PerfectTechnicalQuest>(quests).Completed);
		Assert.False(Quest<PrefectTemperatureQuest>(quests).Completed);
	}

	[Fact]
	public void InverseQuestsFailOnTheirEventAndSucceedWhenStillClear()
	{
		DailyQuestsManager quests = StartCareerDay(5);
		PlayerStats.Me.ChangeFame(3f);
		// A broken stand repaired through RepairMode moves into WorkingStands and fails the
		// no-repairs quest. The fame gained keeps the don't-lose-fame quest finished.
		Stand stand = new GameObject("Stove").AddComponent<Stand>();
		Game.KitchenServices.Stands.BrokenStands.Add(stand);
		RepairMode.RepairStand(stand, 40);
		Assert.True(Quest<NoRefundsQuest>(quests).CheckIfCompleted());
		Assert.False(Quest<NoRepairsQuest>(quests).CheckIfCompleted());
		Assert.True(Quest<DontLooseFameQuest>(quests).CheckIfCompleted());
		Assert.True(Quest<DontLooseFameQuest>(quests).UIRepresentation.Finished);
		Assert.Contains(stand, Game.KitchenServices.Stands.WorkingStands);
		EngineLoop.RunFrames(70, 1f);
		// Clicking Refund on the final window for a dish that needs one leaves cash at its value
		// before the hand-out and hides the window. It also fails both the no-refunds and the
		// don't-lose-fame quests.
		CareerTests.Take(CareerTests.Crate(908, new Vector3(0f, 0f, 1.5f)));
		float cash = PlayerStats.Me.Cash;
		Assert.True(CareerTests.GiveOut(new Vector3(-3f, 0f, 3f), () => Player.Me.ActivePart).refundNeeded);
		GUIKitchen.Me.finalWindow.transform.Find("Refund").GetComponent<Button>().onClick.Invoke();
		Assert.Equal(cash, PlayerStats.Me.Cash);
		Assert.False(GUIKitchen.Me.finalWindow.FullyVisible);
		Assert.False(Quest<NoRefundsQuest>(quests).CheckIfCompleted());
		Assert.False(Quest<DontLooseFameQuest>(quests).CheckIfCompleted());

		quests = StartCareerDay(6);
		// After a reroll and a dish-time reset are used, CheckDayQuests returns 1. The
		// no-time-enhance quest is finished and the no-reroll quest is not.
		Assert.True(SkillSystem.TryGetPerkStatic(out RerollPerk reroll));
		reroll.Use();
		Assert.True(SkillSystem.TryGetPerkStatic(out ResetDishTimePerk reset));
		reset.Use();
		Assert.Equal(1, quests.CheckDayQuests());
		Assert.True(Quest<NoTimeEnhanceQuest>(quests).UIRepresentation.Finished);
		Assert.False(Quest<NoRerollQuest>(quests).UIRepresentation.Finished);
	}

	[Fact]
	public void PanelShowsTheDaysQuestsWithDescriptionsAndPositiveRewards()
	{
		DailyQuestsManager quests = StartCareerDay(1);
		EngineLoop.Step(0.02f);
		DailyQuestsPanel panel = DailyQuestsPanel.Me;
		// The panel lists three items. The cooking points item shows its description and a reward
		// of 10 skill points with the cash reward hidden, while the money quest shows a cash
		// reward.
		DQStandardQuestItem[] items = panel.GetComponentsInChildren<DQStandardQuestItem>();

		Assert.True(panel.gameObject.activeSelf);
		Assert.Equal(3, items.Length);
		DQStandardQuestItem points = items.Single(i => i.QuestData is GetCookingPointsQuest);
		Assert.Equal("Get 30 cooking points", points.transform.Find("Description").GetComponent<Text>().text);
		Assert.False(points.transform.Find("CashReward").gameObject.activeSelf);
		Assert.Equal("10", points.transform.Find("SkillPointsReward").GetComponent<Text>().text);
		Assert.True(items.Single(i => i.QuestData is EarnSomeMoneyQuest).transform.Find("CashReward").gameObject.activeSelf);

		// Searching with inactive objects included shows that ClearPanel removes the items rather
		// than hiding them.
		panel.ClearPanel();
		EngineLoop.Step(0.02f);
		Assert.Empty(panel.GetComponentsInChildren<DQStandardQuestItem>(true));
	}
}
