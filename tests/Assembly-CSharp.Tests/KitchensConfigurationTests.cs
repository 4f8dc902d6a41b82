/*
 * Starts a test game and checks the kitchen configuration. It covers the ids in their listed
 * order, lookups by id, by scene name and by game mode, and how one kitchen's data picks a default
 * save from its game-mode entries and the tutorial flag.
 */
using Configuration;
using UnityEngine;
using Xunit;

public class KitchensConfigurationTests
{
	[Fact]
	public void KitchensAreFoundByIdSceneNameAndGameModeInOrder()
	{
		TestGame.Start();
		KitchensConfiguration kitchens = Game.Configurations.Common.Kitchens;

		Assert.Equal(new[] { "classic", "pizzeria", "bakery", "shelter" }, kitchens.AllKitchensIds);
		Assert.Equal("PizzaKitchen", kitchens.GetKitchenData("pizzeria").KitchenSceneName);
		Assert.Null(kitchens.GetKitchenData("nowhere"));
		Assert.Equal("bakery", kitchens.GetKitchenDataByKitchenName("BakingKitchen").ID);
		Assert.Null(kitchens.GetKitchenDataByKitchenName("NoSuchScene"));
		Assert.Equal("shelter", kitchens.GetKitchenIDByGameMode(GameState.ShelterSandbox));
		Assert.Equal(new[] { "classic" }, kitchens.GetAllKitchenIDsWithGameMode(GameState.Career));
		// A mode that no kitchen lists gives an empty string here, while the data lookups above
		// give null.
		Assert.Equal(string.Empty, kitchens.GetKitchenIDByGameMode(GameState.Menu));
	}

	[Fact]
	public void DefaultSaveFollowsGameModeAndTutorialFlag()
	{
		TestGame.Start();
		KitchenData kitchen = new KitchenData();
		// Fills a fresh KitchenData from JSON: Pizza has both a normal and a tutorial save,
		// PizzaSandbox only a normal one, and Career has no entry at all.
		JsonUtility.FromJsonOverwrite(@"{ ""defaultGameModeDataCollection"": [
			{ ""gameState"": ""Pizza"", ""defaultSaveTextAsset"": { ""$asset"": ""input/DefaultKeyboardMap"" }, ""defaultTutorialSaveTextAsset"": { ""$asset"": ""input/DefaultMouseMap"" } },
			{ ""gameState"": ""PizzaSandbox"", ""defaultSaveTextAsset"": { ""$asset"": ""input/DefaultJoystickMap"" } } ] }", kitchen);

		Assert.Equal("DefaultMouseMap", kitchen.GetDefaultSave(GameState.Pizza, true).name);
		Assert.Equal("DefaultKeyboardMap", kitchen.GetDefaultSave(GameState.Pizza, false).name);
		// With the tutorial flag set but no tutorial save in its entry, PizzaSandbox falls back to
		// its normal save.
		Assert.Equal("DefaultJoystickMap", kitchen.GetDefaultSave(GameState.PizzaSandbox, true).name);
		Assert.Null(kitchen.GetDefaultSave(GameState.Career, false));
	}
}
