using System.Collections.Generic;
using System.Reflection;
using LanleTix;
using UnityEngine;
using Xunit;

public class TriggersTests
{
	private static void Career()
	{
		TestGame.Start();
		GameManager.Me.StartBaseCareer("classic");
		TestGame.RunUntil(() => GameManager.DuringGame);
	}

	private static void Set(object target, string field, object value)
	{
		System.Type type = target.GetType();
		while (type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public) == null)
			type = type.BaseType;
		type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
	}

	private static T Zone<T>(string name, Vector3 position) where T : Component
	{
		GameObject go = new GameObject(name);
		go.transform.position = position;
		go.AddComponent<BoxCollider>().isTrigger = true;
		return go.AddComponent<T>();
	}

	/// <summary>
	/// A product made in the hand and let go, lying loose at the position.
	/// </summary>
	private static ProductPart Loose(int id, Vector3 position)
	{
		Product product = TemporalSingleton<ProductsManager>.Me.CreateProduct(id, Player.Me.MainSpawnPoint, false);
		ProductPart part = product.GetComponent<ProductPart>();
		ActionsManager.Me.Throw(part, Vector3.zero, true, 0f, false);
		part.transform.position = position;
		return part;
	}

	[Fact]
	public void AContainerTakesInLooseMovablesAndLetsThemGo()
	{
		Career();
		SpawnPoint shelf = new GameObject("Shelf").AddComponent<SpawnPoint>();
		shelf.transform.position = new Vector3(3f, 0f, 0f);
		Container bowl = Game.KitchenServices.ObjectsFactory.CreateContainer(1, shelf, false, true, false);
		EngineLoop.Step(0.02f);
		Assert.Same(bowl.ContainsTrigger.transform.parent, bowl.TriggersParent);

		ProductPart tomato = Loose(906, bowl.transform.position + new Vector3(0f, 0.05f, 0f));
		EngineLoop.Step(0.02f);
		Assert.Same(bowl.transform, tomato.transform.parent);
		Assert.Contains(bowl.ContainsTrigger, tomato.PhysicsController.containsTriggers);
		Assert.Contains(tomato, bowl.Parts);

		tomato.transform.position = new Vector3(-3f, 0f, 0f);
		EngineLoop.Step(0.02f);
		Assert.Null(tomato.transform.parent);
		Assert.Empty(tomato.PhysicsController.containsTriggers);

		ProductPart below = Loose(907, bowl.transform.position + new Vector3(0f, -0.01f, 0f));
		ProductPart inArea = Loose(906, bowl.transform.position + new Vector3(0.05f, 0.05f, 0f));
		inArea.gameObject.layer = LayerMask.NameToLayer("IngredientAreaTrigger");
		EngineLoop.Step(0.02f);
		Assert.Null(below.transform.parent);
		Assert.Null(inArea.transform.parent);

		ProductPart late = Loose(907, new Vector3(-6f, 0f, 0f));
		late.PhysicsController.CannotBeAtached = true;
		late.transform.position = bowl.transform.position + new Vector3(0f, 0.05f, 0.05f);
		EngineLoop.Step(0.02f);
		Assert.Null(late.transform.parent);
		late.PhysicsController.CannotBeAtached = false;
		bowl.ContainsTrigger.AttachByOverlapWhenRigidbodySleeping = true;
		EngineLoop.RunFrames(60, 0.02f);
		Assert.Same(bowl.transform, late.transform.parent);

		foreach (Collider collider in late.GetComponents<Collider>())
			collider.enabled = false;
		late.transform.position = new Vector3(-9f, 0f, 0f);
		EngineLoop.RunFrames(60, 0.02f);
		Assert.Null(late.transform.parent);
		Assert.Empty(late.PhysicsController.containsTriggers);
	}

	[Fact]
	public void HeatZonesHeatWhatEntersThemAndPansReportTheirStove()
	{
		Career();
		Switch knob = new GameObject("Knob").AddComponent<Switch>();
		Heater burner = knob.gameObject.AddComponent<Heater>();
		Set(burner, "controller", knob);
		Set(burner, "heat", 180f);
		HeatTrigger stove = Zone<HeatTrigger>("Stove", new Vector3(0f, 0f, 5f));
		stove.customHeater = burner.gameObject;
		HeatTrigger oven = Zone<HeatTrigger>("Oven", new Vector3(0f, 0f, 10f));
		oven.constHeat = 120f;
		HeatTrigger sink = Zone<HeatTrigger>("Sink", new Vector3(0f, 0f, 15f));
		sink.cool = true;
		HeatRetainingTrigger warmer = Zone<HeatRetainingTrigger>("Warmer", new Vector3(0f, 0f, 20f));
		EngineLoop.Step(0.02f);

		ProductPart steak = Loose(906, oven.transform.position);
		EngineLoop.Step(0.02f);
		Assert.Contains(steak.PhysicsController, oven.Attached);
		Assert.Same(oven, steak.PhysicsController.CurrentHeatTrigger);
		Assert.Equal(120f, steak.PhysicsController.CurrentHeatTrigger.Heat);
		steak.transform.position = stove.transform.position;
		EngineLoop.Step(0.02f);
		Assert.Empty(oven.Attached);
		Assert.Equal(0f, steak.PhysicsController.CurrentHeatTrigger.Heat);
		knob.OnLeftClick();
		Assert.Equal(180f, steak.PhysicsController.CurrentHeatTrigger.Heat);
		Assert.Equal(GoodnesType.ThermalFrying, stove.ThermalGoodnesType);

		steak.transform.position = sink.transform.position;
		EngineLoop.Step(0.02f);
		Assert.Empty(sink.Attached);
		Assert.Null(steak.PhysicsController.CurrentHeatTrigger);
		steak.transform.position = warmer.transform.position;
		EngineLoop.Step(0.02f);
		Assert.False(steak.PhysicsController.temperatureReduction);
		steak.transform.position = new Vector3(0f, 0f, 30f);
		EngineLoop.Step(0.02f);
		Assert.True(steak.PhysicsController.temperatureReduction);

		SpawnPoint shelf = new GameObject("Shelf").AddComponent<SpawnPoint>();
		Container pan = Game.KitchenServices.ObjectsFactory.CreateContainer(1, shelf, false, true, false);
		shelf.UnregisterMovable(pan);
		pan.gameObject.AddComponent<BoxCollider>().isTrigger = true;
		ContainerHeatTrigger grill = pan.gameObject.AddComponent<ContainerHeatTrigger>();
		Set(grill, "thermalGoodnesType", GoodnesType.ThermalGrilled);
		grill.constHeat = 20f;
		Assert.Same(pan, grill.FindOwnerContainer());
		Assert.Same(grill, pan.OwnHeatTrigger);
		EngineLoop.Step(0.02f);
		Assert.Equal(20f, grill.Heat);
		pan.transform.position = stove.transform.position;
		EngineLoop.Step(0.02f);
		Assert.Same(stove, pan.PhysicsController.CurrentHeatTrigger);
		Assert.Equal(180f, grill.Heat);
		Assert.Equal(GoodnesType.ThermalGrilled, stove.ThermalGoodnesType);
		pan.transform.position = new Vector3(0f, 0f, 40f);
		EngineLoop.Step(0.02f);
		Assert.Equal(GoodnesType.ThermalFrying, stove.ThermalGoodnesType);
		Assert.Equal(20f, grill.Heat);
	}

	[Fact]
	public void ALooseHolderCountsPartsPerColliderAndKeepsOnesThatSlipBackIn()
	{
		Career();
		LooseObjectsHolder bowl = Zone<LooseObjectsHolder>("Flour bowl", new Vector3(0f, 0f, 5f));
		bowl.GetComponent<BoxCollider>().size = new Vector3(1f, 1f, 1f);
		List<ProductPartLooseComponent> added = new List<ProductPartLooseComponent>(), removed = new List<ProductPartLooseComponent>();
		bowl.LooseProductAdded += added.Add;
		bowl.LooseProductsRemoved += removed.Add;
		ProductPartLooseComponent Pile(int id, float quantity, float x)
		{
			ProductPart part = Loose(id, new Vector3(x, 0f, 0f));
			part.stats.quantity = quantity;
			return part.gameObject.AddComponent<ProductPartLooseComponent>();
		}
		ProductPartLooseComponent flour = Pile(906, 1f, 10f), moreFlour = Pile(906, 1.5f, 12f), sugar = Pile(907, 3f, 14f);
		flour.transform.position = moreFlour.transform.position = sugar.transform.position = bowl.transform.position;
		EngineLoop.Step(0.02f);
		Assert.Equal(3, added.Count);
		Assert.Same(bowl, flour.LooseObjectsHolder);
		Assert.Equal(2.5f, bowl.LooseProductsAmountRead[906]);
		Assert.Equal(3f, bowl.LooseProductsAmountRead[907]);
		Assert.Equal(907, bowl.MostQuantityProductID);

		sugar.transform.position = new Vector3(20f, 0f, 0f);
		EngineLoop.Step(0.02f);
		sugar.transform.position = bowl.transform.position;
		EngineLoop.RunFrames(10, 0.02f);
		Assert.Empty(removed);
		Assert.Equal(907, bowl.MostQuantityProductID);

		sugar.transform.position = new Vector3(20f, 0f, 0f);
		EngineLoop.RunFrames(3, 0.02f);
		Assert.Empty(removed);
		EngineLoop.RunFrames(5, 0.02f);
		Assert.Equal(new[] { sugar }, removed);
		Assert.Null(sugar.LooseObjectsHolder);
		Assert.Equal(906, bowl.MostQuantityProductID);

		Object.DestroyImmediate(flour.gameObject);
		Assert.Equal(1.5f, bowl.LooseProductsAmountRead[906]);
	}
}
