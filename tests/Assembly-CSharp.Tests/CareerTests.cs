/*
 * Runs career mode through whole orders. Helpers place crates, shelves, burners and a checkout
 * stand, cook and pepper steaks, and give out a plate by clicks. The served score is taken from
 * the last entry of the recipe history. Tests check stars, score parts, profit and fame for served
 * orders, the end of a day with its quest pay and skill window, fame levels and the fame skill,
 * and an order that times out. Each test starts with TestGame.Career and waits for the first order
 * before using the helpers.
 */
using System.Collections.Generic;
using System.Linq;
using CS.GUI;
using LanleTix;
using Recipes;
using Recipes.Scoring;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CareerTests
{
	internal static Stack Crate(int productId, Vector3 position)
	{
		Stack crate = TestGame.Place<Stack>("Crate " + productId, position);
		// FromJsonOverwrite sets the crate's serialized type and idToCreate fields, so clicking
		// the crate hands out the given product.
		JsonUtility.FromJsonOverwrite("{\"type\": \"Product\", \"idToCreate\": " + productId + "}", crate);
		return crate;
	}

	/// <summary>
	/// Takes the parts into the hand in turn, clicking a plate on a low shelf at the position with
	/// each, then takes the plate to a checkout stand beside it.
	/// </summary>
	internal static RecipeScoreData GiveOut(Vector3 at, params System.Func<ProductPart>[] parts)
	{
		SpawnPoint shelf = TestGame.Place<SpawnPoint>("Shelf", at);
		// The shelf's collider is flattened to 1 × 0.01 × 1 under the plate. The checkout stand
		// goes 2 units along x from it.
		shelf.GetComponent<BoxCollider>().size = new Vector3(1f, 0.01f, 1f);
		CheckoutStand stand = TestGame.Place<CheckoutStand>("Checkout", at + new Vector3(2f, 0f, 0f));
		Container plate = Game.KitchenServices.ObjectsFactory.CreateContainer(1, shelf, false, true, false);
		foreach (System.Func<ProductPart> take in parts)
		{
			take();
			KitchenObjectsTests.Click(plate.transform.position);
		}
		KitchenObjectsTests.Click(shelf.transform.position);
		KitchenObjectsTests.Click(stand.transform.position);
		// The result is simply the last history entry, so it describes this plate only if the
		// stand click added one.
		return PlayerStats.Me.recipesHistory.Last();
	}

	/// <summary>
	/// Steaks from their crate fried on burners and peppered, as recipe 1's steps leave them, left
	/// on their burners.
	/// </summary>
	private static List<ProductPart> CookedSteaks(int count)
	{
		Stack steaks = Crate(908, new Vector3(0f, 0f, 1.5f)), pepper = Crate(904, new Vector3(1.5f, 0f, 1.5f));
		SpawnPoint board = TestGame.Place<SpawnPoint>("Board", new Vector3(-3f, 0f, 5f));
		List<ProductPart> cooked = new List<ProductPart>();
		for (int i = 0; i < count; i++)
		{
			SpawnPoint burner = TestGame.Place<SpawnPoint>("Burner", new Vector3(3f + 2f * i, 0f, 3f));
			burner.GetComponent<BoxCollider>().size = new Vector3(1f, 0.01f, 1f);
			HeatTrigger stove = TestGame.Place<HeatTrigger>("Stove", burner.transform.position, true);
			// Layer 2 is Unity's built-in Ignore Raycast layer, so clicks hit the burner rather
			// than the stove's heat trigger.
			stove.gameObject.layer = 2;
			// Each steak goes from the crate to its own burner, 2 units apart, heated at a
			// constant 180. 1700 frames of 0.02 s give 34 s of heat.
			stove.constHeat = 180f;
			KitchenObjectsTests.Click(steaks.transform.position);
			cooked.Add(Player.Me.ActivePart);
			KitchenObjectsTests.Click(burner.transform.position);
		}
		EngineLoop.RunFrames(1700, 0.02f);
		// Clicking each steak with the product 904 crate item in hand seasons it to 100 of flavour
		// 904. That item is then left on the board.
		KitchenObjectsTests.Click(pepper.transform.position);
		foreach (ProductPart steak in cooked)
		{
			Assert.Equal(TemperatureRange.Hot, steak.TemperatureRange);
			KitchenObjectsTests.Click(steak.transform.position);
			Assert.Equal(100f, steak.stats.takenFlavours[904]);
		}
		KitchenObjectsTests.Click(board.transform.position);
		return cooked;
	}

	/// <summary>
	/// Takes the steak from its burner, clicking the burner beside it.
	/// </summary>
	private static ProductPart Take(ProductPart steak)
	{
		// An offset of 0.45 in x and z lands on the burner's 1 × 1 collider beside the steak, not
		// on the steak.
		KitchenObjectsTests.Click(steak.transform.position + new Vector3(0.45f, 0f, 0.45f));
		Assert.Same(steak, Player.Me.ActivePart);
		return steak;
	}

	internal static ProductPart Take(Stack crate)
	{
		KitchenObjectsTests.Click(crate.transform.position);
		return Player.Me.ActivePart;
	}

	[Fact]
	public void AnOrderCookedSeasonedAndGivenOutIsScoredByItsStepsAndClosed()
	{
		TestGame.Career();
		TestGame.RunUntil(() => RecipesManager.Me.currentRecipes.Count == 1);
		Recipe order = RecipesManager.Me.currentRecipes.Single();
		Assert.Equal(1, order.ID);
		ProductPart steak = CookedSteaks(1)[0];
		Stack tomatoes = Crate(906, new Vector3(0f, 0f, -3f));

		float cash = PlayerStats.Me.Cash;
		// A hot, peppered steak plus a product 906 item earns 10 stars. Cash rises by the profit,
		// and daily points equal the experience change.
		RecipeScoreData served = GiveOut(new Vector3(-3f, 0f, 3f), () => Take(steak), () => Take(tomatoes));
		Assert.Equal(10, served.stars);
		Assert.Equal(1, served.ID);
		ComponentBasicData cooked = served.dishComponentsScores[0].ComponentBasicData;
		Assert.Equal(1f, cooked.finalTasteScore);
		Assert.Equal(1f, cooked.finalTemperatureScore);
		Assert.True(cooked.finalThermalScore > 0.95f);
		Assert.Equal(cash + served.profit, PlayerStats.Me.Cash);
		Assert.Equal(served.expDelta, PlayerStats.Me.DailyCP);
		Assert.DoesNotContain(order, RecipesManager.Me.currentRecipes);

		// The same order scored on a raw 150 g steak plate gets 0 for taste, temperature and
		// thermal. Setting its grilled goodness to 1 still leaves thermal at 0.
		Container raw = RecipesTests.Plate((908, 150f, false));
		ComponentBasicData uncooked = RecipeScoreCalculator.CalculateRecipeScore(order, raw).dishComponentsScores[0].ComponentBasicData;
		Assert.Equal(0f, uncooked.finalTasteScore);
		Assert.Equal(0f, uncooked.finalTemperatureScore);
		Assert.Equal(0f, uncooked.finalThermalScore);
		raw.GetComponentInChildren<ProductPart>().stats.thermalGoodness.Areas[0].Points[GoodnesType.ThermalGrilled] = 1f;
		Assert.Equal(0f, RecipeScoreCalculator.CalculateRecipeScore(order, raw).dishComponentsScores[0].ComponentBasicData.finalThermalScore);
	}

	[Fact]
	public void TheSecondOrderIsScoredByItsRecipesData()
	{
		TestGame.Career();
		TestGame.RunUntil(() => RecipesManager.Me.currentRecipes.Count == 1);
		// A plate with only a 906 item closes the first order, after which order 2 is current.
		GiveOut(new Vector3(-3f, 0f, 3f), () => Take(Crate(906, new Vector3(0f, 0f, -3f))));
		Assert.Equal(2, RecipesManager.Me.currentRecipes.Single().ID);

		RecipeScoreData served = GiveOut(new Vector3(-3f, 0f, 6f), () => Take(Crate(908, new Vector3(0f, 0f, 1.5f))));
		Assert.Equal((2, 3), (served.ID, served.stars));
		// Order 2 with a raw 908 item earns 3 stars, a profit of 60 × 1.06 = 63.6 and −12 fame.
		// Its technical score is full, while taste, temperature and thermal are zero.
		Assert.Equal(60f * 1.06f, served.profit, 3);
		Assert.Equal(-12, served.fameDelta);
		ComponentBasicData steak = served.dishComponentsScores[0].ComponentBasicData;
		Assert.Equal((1f, 0f, 0f, 0f), (steak.finalTechnicalScore, steak.finalTasteScore, steak.finalTemperatureScore, steak.finalThermalScore));
	}

	[Fact]
	public void TheDayEndsWhenItsTimeIsUpPayingItsCompletedQuestsAndTheNextStartsAfterTheSkillWindow()
	{
		TestGame.Career();
		TestGame.RunUntil(() => RecipesManager.Me.currentRecipes.Count == 1);
		ProductPart steak = CookedSteaks(1)[0];
		GiveOut(new Vector3(-3f, 0f, 3f), () => Take(steak), () => Take(Crate(906, new Vector3(0f, 0f, -3f))));
		float cash = PlayerStats.Me.Cash;
		int points = TemporalSingleton<SkillSystem>.Me.SkillPoints;

		// 1200 one-second frames run out the day. Its completed quests pay 150 and 5 skill points,
		// and the skill window stays up until its Next button starts day 2 with daily points
		// reset.
		EngineLoop.RunFrames(1200, 1f);
		Assert.False(Game.CurrentGameService.DayFlow.IsDayStarted);
		Assert.Equal(cash + 150f, PlayerStats.Me.Cash);
		Assert.Equal(points + 5, TemporalSingleton<SkillSystem>.Me.SkillPoints);
		GuiSkillScreen window = Object.FindObjectOfType<GuiSkillScreen>();
		Assert.True(window.FullyVisible);
		window.transform.Find("NextButton").GetComponent<Button>().onClick.Invoke();
		EngineLoop.Step(0.02f);
		Assert.True(Game.CurrentGameService.DayFlow.IsDayStarted);
		Assert.Equal(2, PlayerStats.Me.DayNum);
		Assert.Equal(0f, PlayerStats.Me.DailyCP);
	}

	[Fact]
	public void FameCrossingALevelGivesSkillPointsForTheFameSkillThatDishesThenUse()
	{
		TestGame.Career();
		TestGame.RunUntil(() => RecipesManager.Me.currentRecipes.Count == 1);
		Queue<ProductPart> steaks = new Queue<ProductPart>(CookedSteaks(8));
		Stack tomatoes = Crate(906, new Vector3(0f, 0f, -3f));
		List<int> levels = new List<int>();
		PlayerStats.Me.FameLevelChanged += levels.Add;
		// dishes moves each give-out's shelf 2 units further along z. Any order other than ID 1 is
		// first closed with a 906-only plate.
		int points = TemporalSingleton<SkillSystem>.Me.SkillPoints, dishes = 0;
		System.Func<RecipeScoreData> serveSteak = () =>
		{
			while (RecipesManager.Me.currentRecipes[0].ID != 1)
				GiveOut(new Vector3(-8f, 0f, 2f * dishes++), () => Take(tomatoes));
			return GiveOut(new Vector3(-8f, 0f, 2f * dishes++), () => Take(steaks.Dequeue()), () => Take(tomatoes));
		};
		// Each properly served steak order gives 20 fame until the level reaches 1. Fame then
		// equals the history's total fame change minus 100, and the level-up gave 3 skill points.
		while (PlayerStats.Me.fameLevel == 0)
			Assert.Equal(20, serveSteak().fameDelta);
		PlayerStats.Me.FameLevelChanged -= levels.Add;
		Assert.Equal(new[] { 1 }, levels);
		Assert.Equal(PlayerStats.Me.recipesHistory.Sum(dish => dish.fameDelta) - 100, PlayerStats.Me.fame);
		Assert.Equal(points + 3, TemporalSingleton<SkillSystem>.Me.SkillPoints);

		// Clicking a clock opens the skill window, and Space confirms the chosen fame skill
		// upgrade. After Next, a steak order gives 22 fame.
		KitchenObjectsTests.Click(TestGame.Place<Clock>("Clock", new Vector3(0f, 0f, 6f)).transform.position);
		GuiSkillScreen window = Object.FindObjectOfType<GuiSkillScreen>();
		GUISkillItem fameSkill = window.GetComponentsInChildren<GUISkillItem>().Single(item => item.Skill is BetterFameOnStrike);
		fameSkill.MyButton.onClick.Invoke();
		InputState.SetKey(KeyCode.Space, true);
		EngineLoop.Step(0.02f);
		InputState.SetKey(KeyCode.Space, false);
		Assert.Equal(1, fameSkill.Skill.UpgradeLevel);
		window.transform.Find("NextButton").GetComponent<Button>().onClick.Invoke();
		EngineLoop.Step(0.02f);
		Assert.Equal(22, serveSteak().fameDelta);
	}

	[Fact]
	public void AgainstTheClockAnOrderWhoseTimeRunsOutIsServedAsFailedAndTheNextIsOrdered()
	{
		TestGame.Start();
		GameManager.Me.StartBaseCareer("classic", timeConstrained: true);
		TestGame.RunUntil(() => RecipesManager.Me.currentRecipes.Count == 1);
		Recipe order = RecipesManager.Me.currentRecipes.Single();
		// With the time limit, 89 one-second frames leave the order running past 88 s. Two more
		// fail it with 0 stars, and order 2 follows.
		EngineLoop.RunFrames(89, 1f);
		Assert.Empty(PlayerStats.Me.recipesHistory);
		Assert.True(order.currentTime > 88f);
		EngineLoop.RunFrames(2, 1f);
		RecipeScoreData failed = PlayerStats.Me.recipesHistory.Single();
		Assert.True(failed.failed);
		Assert.Equal(0, failed.stars);
		Assert.Equal(2, RecipesManager.Me.currentRecipes.Single().ID);
	}
}
