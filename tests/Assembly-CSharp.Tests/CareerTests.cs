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
	private static Stack Crate(int productId, Vector3 position)
	{
		Stack crate = TestGame.Place<Stack>("Crate " + productId, position);
		JsonUtility.FromJsonOverwrite("{\"type\": \"Product\", \"idToCreate\": " + productId + "}", crate);
		return crate;
	}

	/// <summary>
	/// Puts the parts on a plate on a shelf at the position, then takes the plate to a checkout
	/// stand beside it.
	/// </summary>
	internal static RecipeScoreData GiveOut(Vector3 at, params ProductPart[] parts)
	{
		SpawnPoint shelf = TestGame.Place<SpawnPoint>("Shelf", at);
		CheckoutStand stand = TestGame.Place<CheckoutStand>("Checkout", at + new Vector3(2f, 0f, 0f));
		Container plate = Game.KitchenServices.ObjectsFactory.CreateContainer(1, shelf, false, true, false);
		foreach (ProductPart part in parts)
		{
			ActionsManager.Me.Throw(part, Vector3.zero, true, 0f, false);
			part.transform.position = plate.transform.position + new Vector3(0f, 0.05f, 0f);
			EngineLoop.Step(0.02f);
		}
		KitchenObjectsTests.Click(shelf.transform.position);
		KitchenObjectsTests.Click(stand.transform.position);
		return PlayerStats.Me.recipesHistory.Last();
	}

	/// <summary>
	/// A steak from its crate fried on a burner and peppered, as recipe 1's steps leave it, in the hand.
	/// </summary>
	private static ProductPart CookedSteak()
	{
		Stack steaks = Crate(908, new Vector3(0f, 0f, 1.5f)), pepper = Crate(904, new Vector3(1.5f, 0f, 1.5f));
		SpawnPoint burner = TestGame.Place<SpawnPoint>("Burner", new Vector3(3f, 0f, 3f));
		burner.GetComponent<BoxCollider>().size = new Vector3(1f, 0.01f, 1f);
		HeatTrigger stove = TestGame.Place<HeatTrigger>("Stove", burner.transform.position, true);
		stove.gameObject.layer = 2;
		stove.constHeat = 180f;
		SpawnPoint board = TestGame.Place<SpawnPoint>("Board", new Vector3(-3f, 0f, 5f));

		KitchenObjectsTests.Click(steaks.transform.position);
		ProductPart steak = Player.Me.ActivePart;
		KitchenObjectsTests.Click(burner.transform.position);
		EngineLoop.RunFrames(1700, 0.02f);
		Assert.Equal(TemperatureRange.Hot, steak.TemperatureRange);
		KitchenObjectsTests.Click(pepper.transform.position);
		KitchenObjectsTests.Click(steak.transform.position);
		Assert.Equal(100f, steak.stats.takenFlavours[904]);
		KitchenObjectsTests.Click(board.transform.position);
		KitchenObjectsTests.Click(burner.transform.position + new Vector3(0.45f, 0f, 0.45f));
		Assert.Same(steak, Player.Me.ActivePart);
		return steak;
	}

	[Fact]
	public void AnOrderCookedSeasonedAndGivenOutIsScoredByItsStepsAndClosed()
	{
		TestGame.Career();
		TestGame.RunUntil(() => RecipesManager.Me.currentRecipes.Count == 1);
		Recipe order = RecipesManager.Me.currentRecipes.Single();
		Assert.Equal(1, order.ID);
		ProductPart steak = CookedSteak();

		float cash = PlayerStats.Me.Cash;
		RecipeScoreData served = GiveOut(new Vector3(-3f, 0f, 3f), steak);
		Assert.Equal(1, served.ID);
		ComponentBasicData cooked = served.dishComponentsScores[0].ComponentBasicData;
		Assert.Equal(1f, cooked.finalTasteScore);
		Assert.Equal(1f, cooked.finalTemperatureScore);
		Assert.True(cooked.finalThermalScore > 0.95f);
		Assert.Equal(cash + served.profit, PlayerStats.Me.Cash);
		Assert.Equal(served.expDelta, PlayerStats.Me.DailyCP);
		Assert.DoesNotContain(order, RecipesManager.Me.currentRecipes);

		Container raw = RecipesTests.Plate((908, 150f, false));
		ComponentBasicData uncooked = RecipeScoreCalculator.CalculateRecipeScore(order, raw).dishComponentsScores[0].ComponentBasicData;
		Assert.Equal(0f, uncooked.finalTasteScore);
		Assert.Equal(0f, uncooked.finalTemperatureScore);
		Assert.Equal(0f, uncooked.finalThermalScore);
		raw.GetComponentInChildren<ProductPart>().stats.thermalGoodness.Areas[0].Points[GoodnesType.ThermalGrilled] = 1f;
		Assert.Equal(0f, RecipeScoreCalculator.CalculateRecipeScore(order, raw).dishComponentsScores[0].ComponentBasicData.finalThermalScore);
	}

	[Fact]
	public void TheDayEndsWhenItsTimeIsUpPayingItsCompletedQuestsAndTheNextStartsAfterTheSkillWindow()
	{
		TestGame.Career();
		TestGame.RunUntil(() => RecipesManager.Me.currentRecipes.Count == 1);
		GiveOut(new Vector3(-3f, 0f, 3f), CookedSteak());
		float cash = PlayerStats.Me.Cash;
		int points = TemporalSingleton<SkillSystem>.Me.SkillPoints;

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
}
