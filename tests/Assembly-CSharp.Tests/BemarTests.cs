using System.Collections.Generic;
using CS.GUI;
using Pizza;
using Pizza.Decoration;
using UnityEngine;
using Xunit;

public class BemarTests
{
	private static BemarBase bemar;

	private static void StartPizza()
	{
		TestGame.Start();
		GameManager.Me.StartPizza("pizzeria", tutorial: false);
		TestGame.RunUntil(() => GameManager.DuringGame);
		bemar = Kitchen("Bemar").GetComponent<BemarBase>();
	}

	private static GameObject Kitchen(string path) => PizzaSkillSystem.Me.transform.Find(path).gameObject;

	private static T Solid<T>(Vector3 at) where T : Component
	{
		T component = TestGame.Place<T>(typeof(T).Name, at);
		component.gameObject.AddComponent<Rigidbody>();
		return component;
	}

	[Fact]
	public void TrayFillsFromHeldPartsTriggerAndSpheresAndFiresItsEvents()
	{
		StartPizza();
		BemarContainsComponent contains = bemar.BemarContains;
		var events = new List<string>();
		contains.OnContainsSet += (_, id, type, grams) => events.Add($"set {id} {type} {grams}");
		contains.OnQuantityChanged += (_, grams) => events.Add($"quantity {grams}");
		contains.OnCleared += () => events.Add("cleared");
		Assert.True(contains.IsEmpty);

		ProductPart part = Solid<ProductPart>(Vector3.zero);
		part.stats = new ProductPartStats { productID = 7000, quantity = 30 };
		Player.Me.MainSpawnPoint.RegisterMovable(part, false, false);
		KitchenObjectsTests.Click(bemar.transform.position);
		EngineLoop.RunFrames(2, 0.02f);
		Assert.True(part == null);
		Assert.Equal((7000, BemarInsidesType.Whole, 30f, 300f), (contains.CurrentContainsID, contains.CurrentInsidesType, contains.CurrentGramsWeight, contains.CurrentContainsMaximumGramsWeight));

		VirtualProductSphereTrigger sphere = Solid<VirtualProductSphereTrigger>(bemar.transform.position);
		sphere.virtualProducts[new ProductPartStats { productID = 7000 }] = 2f;
		sphere.quantity = 5f;
		EngineLoop.RunFrames(2, 0.02f);
		Assert.Equal(40f, contains.CurrentGramsWeight);
		Assert.Equal(new[] { "set 7000 Whole 30", "quantity 30", "quantity 40" }, events);

		Assert.Equal(40f, contains.TakeOutIngredient(100f, out int taken));
		Assert.Equal(7000, taken);
		Assert.Equal(int.MinValue, contains.CurrentContainsID);
		Assert.Equal("cleared", events[^1]);

		bemar.DebugFillWithIngredient(4, BemarInsidesType.Sauce);
		MovableSave save = bemar.SaveMovable();
		contains.TakeOutIngredient(5000f, out _);
		var loaded = new List<BemarContainsComponent.AddType>();
		System.Action<BemarBase, int, BemarContainsComponent.AddType, float> added = (_, _, type, _) => loaded.Add(type);
		BemarContainsComponent.ProductAdded += added;
		contains.LoadData(((BemarSave)save).ComponentsSaves[0]);
		BemarContainsComponent.ProductAdded -= added;
		Assert.Equal((4, 1000f, 4), (contains.CurrentContainsID, contains.CurrentGramsWeight, contains.PizzaSauceStats.RecipeID));
		Assert.Equal(new[] { BemarContainsComponent.AddType.Load }, loaded);
	}

	[Fact]
	public void TrayTakesOneProductUpToItsMaximumAndThePerkKeepsItFull()
	{
		StartPizza();
		BemarContainsComponent contains = bemar.BemarContains;
		Assert.False(contains.CanAddProduct(7001, 10f, BemarInsidesType.Whole));
		Assert.True(contains.TryAddIngredient(7001, 50f, BemarInsidesType.Sliced, BemarContainsComponent.AddType.FromCutter));
		Assert.False(contains.CanAddProduct(7001, 10f, BemarInsidesType.Grated));
		Assert.False(contains.CanAddProduct(7001, 400f, BemarInsidesType.Sliced));
		Assert.True(contains.TryAddIngredient(7001, 1000f, BemarInsidesType.Sliced, out float added, BemarContainsComponent.AddType.ByHand) == false);
		contains.SetProductVolumeOverflowEnabled(true);
		Assert.True(contains.TryAddIngredient(7001, 1000f, BemarInsidesType.Sliced, out added, BemarContainsComponent.AddType.ByHand));
		Assert.Equal((1000f, 1050f, 0f), (added, contains.CurrentGramsWeight, contains.GramsWeightCanTake));
		Assert.Equal(7002, contains.CurrentContainsIDToCreate);

		SkillSystem.TryGetPerkStatic<InfiniteBemarPizzaPerk>(out var perk);
		perk.ForceSetUnlock(true);
		bemar.AfterOnPizzaPlace();
		Assert.Equal(0f, contains.TakeOutIngredient(100f, out _));
		Assert.Equal(400f, contains.CurrentGramsWeight);
	}
}
