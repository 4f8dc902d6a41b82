/*
 * Checks recipe data and dish scoring against the game's configuration. ShippedRecipe starts a
 * test game and returns recipe 1 from the configured list. The first test walks the actions of
 * that recipe's two components after CountResults and compares computed products, workloads, times
 * and instruction parts. Plate builds a container of product parts in the scene, some marked as
 * fried. The second test scores such a plate under different elapsed times, extra objects, failure
 * and modifiers.
 */
using System.Collections.Generic;
using System.Linq;
using Recipes;
using Recipes.Scoring;
using RecipesComponentData;
using UnityEngine;
using Xunit;

public class RecipesTests
{
	private static Recipe ShippedRecipe()
	{
		TestGame.Start();
		// Single throws unless exactly one configured recipe has ID 1.
		return Game.Configurations.Common.Recipes.AllRecipes.Single(recipe => recipe.ID == 1);
	}

	[Fact]
	public void StepsOfTheShippedRecipeCountTheirResultsAndDescribeThemselves()
	{
		Recipe recipe = ShippedRecipe();
		RecipeComponent cooking = recipe.components[0], serving = recipe.components[1];
		// Results are counted on both components before any action's ResultProducts is read.
		cooking.CountResults();
		serving.CountResults();
		List<RecipesComponentData.Action> steps = cooking.actions, more = serving.actions;

		Assert.Equal(162, steps[0].ResultProducts.Single().productID);
		Assert.Equal(50f, steps[0].ResultProducts.Single().quantity);
		Assert.Equal(200f, steps[1].ResultProducts.Single().takenFlavours[903]);
		Assert.Equal(30f, steps[1].GetWorkLoad());
		// Compared to three decimal places, since float work times need not come out exact.
		Assert.Equal(12.6f, steps[1].GetWorkTime(out _), 3);
		Assert.Equal(1f, steps[2].ResultProducts.Single().thermalGoodness.Areas[0].GetPointValue(GoodnesType.ThermalFrying));
		Assert.Equal("desc_fry_03_forEachSide", steps[2].GetInstructions().Single().LocId);
		Assert.Equal("30s", steps[2].GetInstructions().Single().XValues[0]);
		ProductPartStats seasonedSteak = steps[3].ResultProducts.Single();
		Assert.Equal(100f, seasonedSteak.takenFlavours[904]);
		Assert.Equal(1f, seasonedSteak.thermalGoodness.Areas[0].GetPointValue(GoodnesType.ThermalFrying));
		Assert.Equal("desc_grill_04_for", steps[4].GetInstructions().Single().LocId);
		Assert.Empty(steps[5].GetInstructions());

		PourAction pour = (PourAction)more[0];
		ProductPartStats fluid = pour.ResultProducts.Single();
		Assert.Equal(900, fluid.productID);
		Assert.Equal(280f, fluid.quantity);
		// The pour's result is the very object held in its input container, not a copy.
		Assert.Same(fluid, pour.InputContainer.partStats.Single());
		Assert.Equal(110f, pour.GetWorkLoad());
		Assert.Equal(19f, pour.GetWorkTime(out _), 3);
		Assert.Equal("container_1", pour.GetInstructions()[0].XValues[0]);

		RemoveFromContainerAction remove = (RemoveFromContainerAction)more[1];
		Assert.Equal(906, remove.InputContainer.partStats.Single().productID);
		Assert.Equal(907, remove.ResultProducts.Single().productID);
		Assert.Equal(new[] { "desc_Discard", "product_crust" }, remove.GetInstructions().Select(part => part.LocId));
		Assert.Equal(18f, remove.GetWorkTime(out _));

		Assert.Equal(80f, more[2].ResultProducts.Single().quantity);
		Assert.Equal("product_901", more[2].GetInstructions().Single().XValues[0]);

		EachServingConsistsOfAction serve = (EachServingConsistsOfAction)more[3];
		Assert.Equal(new[] { 3, 1 }, serve.PrepWorkCount);
		// Serving lists five result products in this order, and the last holds 120.
		Assert.Equal(new[] { 906, 907, 907, 907, 900 }, serve.ResultProducts.Select(p => p.productID));
		Assert.Equal(120f, serve.ResultProducts.Last().quantity);
		// Instruction parts after the first carry weight or volume suffixes, and the third part
		// names the crust product.
		Assert.Equal(new[] { " [120g]", " [180g]", " [120ml]" }, serve.GetInstructions().Skip(1).Select(part => part.Suffixes[0]));
		Assert.Equal("product_crust", serve.GetInstructions()[2].LocId);

		GarnishAction garnish = (GarnishAction)more[4];
		Assert.Equal(4, garnish.ResultProducts.Count);
		Assert.Equal(new[] { 1 }, garnish.PrepWorkCount);
		Assert.Equal(9.5f, garnish.GetWorkTime(out _));
		Assert.Equal(" [15g]", garnish.GetInstructions()[0].Suffixes[0]);
		// Starts from four results. Adding a 10 g part and a clone of input 0, then removing input
		// 0 and recounting, leaves five results. The new 901 part sits fourth and the clone last.
		garnish.AddProduct(new ProductPartStats { productID = 901, type = ProductType.Garnish, quantity = 10f });
		garnish.AddProduct(garnish.InputProducts[0].Clone());
		garnish.RemoveProduct(0);
		garnish.CountResult();
		Assert.Equal(new[] { 905, 905, 905, 901, 905 }, garnish.ResultProducts.Select(p => p.productID));
		Assert.Equal(" [10g]", garnish.GetInstructions()[1].Suffixes[0]);

		// After Prepare with the component's action list, the container that was given id 99 reads
		// id 1.
		pour.InputContainer = new SerializableContainer(99);
		pour.Prepare(more, 0);
		Assert.Equal(1, pour.InputContainer.ID);
	}

	internal static Container Plate(params (int productId, float quantity, bool fried)[] parts)
	{
		// Parts are parented under the plate. The scoring test adds extra objects the same way,
		// and they then show up among its mistakes.
		Container plate = new GameObject("Plate").AddComponent<Container>();
		// Sets the serialized cost field to 5, which later appears as the score's containerCost.
		JsonUtility.FromJsonOverwrite("{\"cost\": 5}", plate);
		foreach ((int productId, float quantity, bool fried) in parts)
		{
			ProductPart part = new GameObject("Part").AddComponent<ProductPart>();
			part.stats = new ProductPartStats { productID = productId, quantity = quantity };
			if (fried)
			{
				// A fried part gets full frying goodness in its first area and flavour 904 at 100.
				part.stats.thermalGoodness.Areas[0].Points[GoodnesType.ThermalFrying] = 1f;
				part.stats.takenFlavours[904] = 100f;
			}
			part.transform.SetParent(plate.transform);
		}
		return plate;
	}

	[Fact]
	public void ServedDishIsScoredFromTimingAndComponentQuality()
	{
		Recipe recipe = ShippedRecipe();
		GameManager.Me.StartBaseCareer("classic");
		TestGame.RunUntil(() => GameManager.DuringGame);
		// At 50 s the dish scores full quality, 10 stars, tip 8 and profit 48. That 48 also
		// becomes the player's cash.
		recipe.currentTime = 50f;
		Container plate = Plate((908, 150f, true), (907, 120f, false));

		RecipeScoreData served = RecipesManager.Me.ServeRecipe(recipe, plate);
		Assert.Equal(1f, served.QualityScore);
		Assert.Equal(10, served.stars);
		Assert.Equal(8f, served.tip);
		Assert.Equal(48f, served.profit);
		Assert.Equal(20, served.fameDelta);
		Assert.Equal(10f, served.expDelta);
		Assert.Equal(5, served.containerCost);
		Assert.False(served.refundConditionsFulfilled);
		Assert.Same(served, PlayerStats.Me.recipesHistory.Last());
		Assert.Equal(48f, PlayerStats.Me.Cash);

		// At 70 s realization drops to 0.8 and stars to 9. At 95 s realization is 0.
		recipe.currentTime = 70f;
		RecipeScoreData late = RecipeScoreCalculator.CalculateRecipeScore(recipe, plate);
		Assert.Equal(0.8f, late.realizationScore, 3);
		Assert.Equal(9, late.stars);
		recipe.currentTime = 95f;
		Assert.Equal(0f, RecipeScoreCalculator.GetRealizationScore(recipe));

		recipe.currentTime = 50f;
		// A parsley part is moved here from a second plate, and a Movable spoon is added. Both are
		// reported as mistakes, the spoon as the unhealthy object.
		ProductPart parsley = Plate((905, 5f, false)).GetComponentInChildren<ProductPart>();
		parsley.transform.SetParent(plate.transform);
		new GameObject("Spoon").AddComponent<Movable>().transform.SetParent(plate.transform);
		RecipeScoreData messy = RecipeScoreCalculator.CalculateRecipeScore(recipe, plate, refundUnlocked: true);
		Assert.True(messy.unhealthlyObject);
		Assert.Contains(parsley.ID, messy.mistakes.unwantedProductsIDs);
		Assert.Contains(CS.GUI.GUIMistakes.UnhealthyProductID, messy.mistakes.unwantedProductsIDs);
		// The final score is half of (0.2 + 0.8 × quality). For a quality of 0.5 that gives 0.5 ×
		// 0.6 = 0.3.
		Assert.Equal(0.5f * (0.2f + 0.8f * messy.QualityScore), messy.finalScore, 4);
		Assert.True(messy.QualityScore < 1f);

		// A failed serve zeroes stars, profit and container cost, costs 20 fame and meets the
		// refund conditions.
		RecipeScoreData failed = RecipeScoreCalculator.CalculateRecipeScore(recipe, plate, failed: true);
		Assert.Equal(0, failed.stars);
		Assert.Equal(0f, failed.profit);
		Assert.Equal(0, failed.containerCost);
		Assert.Equal(-20, failed.fameDelta);
		Assert.True(failed.refundConditionsFulfilled);

		// At fame level 3 with minimum quality modifier 2, a refund is needed. The fame change is
		// 20 × (stars − 5) / 5, times the 0.5 fail modifier, floored. For example, 3 stars give
		// floor(−8 × 0.5) = −4.
		PlayerStats.Me.fameLevel = 3;
		recipe.recipeModifiers = new RecipeModifiers { minQualityModifier = 2f, fameModifierFail = 0.5f };
		RecipeScoreData judged = RecipeScoreCalculator.CalculateRecipeScore(recipe, plate, refundUnlocked: true);
		Assert.True(judged.refundNeeded);
		Assert.Equal(Mathf.FloorToInt(20f * (judged.stars - 5) / 5f * 0.5f), judged.fameDelta);
	}
}
