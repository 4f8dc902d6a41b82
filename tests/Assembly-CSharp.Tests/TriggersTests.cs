/*
 * Runs the kitchen trigger components inside a started classic career, moving products between
 * them frame by frame. A container takes in loose parts and lets them go. Heat zones pass heat to
 * what enters them, and a pan reports the stove it sits on. A loose-objects holder totals
 * quantities per product ID, tolerates brief exits and plays coloured effects. Each check moves a
 * transform and then steps the engine loop, because trigger results only appear after a step.
 */
using System.Collections.Generic;
using CS.GUI;
using LanleTix;
using UnityEngine;
using Xunit;

public class TriggersTests
{
	/// <summary>
	/// A product made in the hand and let go, lying loose at the position.
	/// </summary>
	private static ProductPart Loose(int id, Vector3 position)
	{
		// The product is spawned at the player's main spawn point. It is then thrown with zero
		// velocity so it leaves the hand, and only after that is it teleported, so it lies loose
		// rather than held.
		Product product = TemporalSingleton<ProductsManager>.Me.CreateProduct(id, Player.Me.MainSpawnPoint, false);
		ProductPart part = product.GetComponent<ProductPart>();
		ActionsManager.Me.Throw(part, Vector3.zero, true, 0f, false);
		part.transform.position = position;
		return part;
	}

	[Fact]
	public void AContainerTakesInLooseMovablesAndLetsThemGo()
	{
		TestGame.Career();
		SpawnPoint shelf = new GameObject("Shelf").AddComponent<SpawnPoint>();
		shelf.transform.position = new Vector3(3f, 0f, 0f);
		// The shelf spawn point sits 3 units along x, so the bowl is away from the origin, where
		// parts are later moved to leave it.
		Container bowl = Game.KitchenServices.ObjectsFactory.CreateContainer(1, shelf, false, true, false);
		EngineLoop.Step(0.02f);
		Assert.Same(bowl.ContainsTrigger.transform.parent, bowl.TriggersParent);

		// A tomato placed 0.05 above the bowl is expected to be parented to the bowl and listed in
		// both the trigger's and the bowl's records.
		ProductPart tomato = Loose(906, bowl.transform.position + new Vector3(0f, 0.05f, 0f));
		EngineLoop.Step(0.02f);
		Assert.Same(bowl.transform, tomato.transform.parent);
		Assert.Contains(bowl.ContainsTrigger, tomato.PhysicsController.containsTriggers);
		Assert.Contains(tomato, bowl.Parts);

		// Moving the part far away must undo both the parenting and the trigger record within one
		// step.
		tomato.transform.position = new Vector3(-3f, 0f, 0f);
		EngineLoop.Step(0.02f);
		Assert.Null(tomato.transform.parent);
		Assert.Empty(tomato.PhysicsController.containsTriggers);

		// Three cases that must stay loose: a part 0.01 below the bowl, one on the
		// IngredientAreaTrigger layer, and one flagged as moving.
		ProductPart below = Loose(907, bowl.transform.position + new Vector3(0f, -0.01f, 0f));
		ProductPart inArea = Loose(906, bowl.transform.position + new Vector3(0.05f, 0.05f, 0f));
		inArea.gameObject.layer = LayerMask.NameToLayer("IngredientAreaTrigger");
		ProductPart moving = Loose(907, bowl.transform.position + new Vector3(-0.05f, 0.05f, 0f));
		moving.IsMoving = true;
		EngineLoop.Step(0.02f);
		Assert.Null(below.transform.parent);
		Assert.Null(inArea.transform.parent);
		Assert.Null(moving.transform.parent);

		ProductPart late = Loose(907, new Vector3(-6f, 0f, 0f));
		// CannotBeAtached is set before the part enters, so one step leaves it outside. Once the
		// flag is cleared, the part is only taken in after AttachByOverlapWhenRigidbodySleeping is
		// enabled and 60 frames pass.
		late.PhysicsController.CannotBeAtached = true;
		late.transform.position = bowl.transform.position + new Vector3(0f, 0.05f, 0.05f);
		EngineLoop.Step(0.02f);
		Assert.Null(late.transform.parent);
		late.PhysicsController.CannotBeAtached = false;
		bowl.ContainsTrigger.AttachByOverlapWhenRigidbodySleeping = true;
		EngineLoop.RunFrames(60, 0.02f);
		Assert.Same(bowl.transform, late.transform.parent);

		// With its colliders off, ShouldBeTiedToSpawningContainer keeps the part parented to the
		// bowl even 9 units away. Clearing the flag frees it and empties its trigger list.
		foreach (Collider collider in late.GetComponents<Collider>())
			collider.enabled = false;
		late.PhysicsController.ShouldBeTiedToSpawningContainer = true;
		late.transform.position = new Vector3(-9f, 0f, 0f);
		EngineLoop.RunFrames(60, 0.02f);
		Assert.Same(bowl.transform, late.transform.parent);
		late.PhysicsController.ShouldBeTiedToSpawningContainer = false;
		EngineLoop.RunFrames(60, 0.02f);
		Assert.Null(late.transform.parent);
		Assert.Empty(late.PhysicsController.containsTriggers);
	}

	[Fact]
	public void HeatZonesHeatWhatEntersThemAndPansReportTheirStove()
	{
		TestGame.Career();
		Switch knob = new GameObject("Knob").AddComponent<Switch>();
		Heater burner = knob.gameObject.AddComponent<Heater>();
		// The burner's controller and heat are private fields, so they are set through
		// TestGame.Set. The stove's heat depends on this knob being switched.
		TestGame.Set(burner, "controller", knob);
		TestGame.Set(burner, "heat", 180f);
		HeatTrigger stove = TestGame.Place<HeatTrigger>("Stove", new Vector3(0f, 0f, 5f), true);
		stove.customHeater = burner.gameObject;
		HeatTrigger oven = TestGame.Place<HeatTrigger>("Oven", new Vector3(0f, 0f, 10f), true);
		oven.constHeat = 120f;
		HeatTrigger sink = TestGame.Place<HeatTrigger>("Sink", new Vector3(0f, 0f, 15f), true);
		sink.cool = true;
		HeatRetainingTrigger warmer = TestGame.Place<HeatRetainingTrigger>("Warmer", new Vector3(0f, 0f, 20f), true);
		EngineLoop.Step(0.02f);

		// In the oven, the steak is attached and reads the oven's constant 120.
		ProductPart steak = Loose(906, oven.transform.position);
		EngineLoop.Step(0.02f);
		Assert.Contains(steak.PhysicsController, oven.Attached);
		Assert.Same(oven, steak.PhysicsController.CurrentHeatTrigger);
		Assert.Equal(120f, steak.PhysicsController.CurrentHeatTrigger.Heat);
		// On the stove, the steak leaves the oven's list and reads 0 heat until the knob is
		// clicked, then reads the burner's 180 with frying as the goodness type.
		steak.transform.position = stove.transform.position;
		EngineLoop.Step(0.02f);
		Assert.Empty(oven.Attached);
		Assert.Equal(0f, steak.PhysicsController.CurrentHeatTrigger.Heat);
		knob.OnLeftClick();
		Assert.Equal(180f, steak.PhysicsController.CurrentHeatTrigger.Heat);
		Assert.Equal(GoodnesType.ThermalFrying, stove.ThermalGoodnesType);

		// The cooling sink neither attaches the steak nor becomes its heat trigger.
		steak.transform.position = sink.transform.position;
		EngineLoop.Step(0.02f);
		Assert.Empty(sink.Attached);
		Assert.Null(steak.PhysicsController.CurrentHeatTrigger);
		// Inside the warmer the steak is kept from cooling; once it is moved out,
		// temperatureReduction turns back on.
		steak.transform.position = warmer.transform.position;
		EngineLoop.Step(0.02f);
		Assert.False(steak.PhysicsController.temperatureReduction);
		steak.transform.position = new Vector3(0f, 0f, 30f);
		EngineLoop.Step(0.02f);
		Assert.True(steak.PhysicsController.temperatureReduction);

		SpawnPoint shelf = new GameObject("Shelf").AddComponent<SpawnPoint>();
		Container pan = Game.KitchenServices.ObjectsFactory.CreateContainer(1, shelf, false, true, false);
		// The pan is unregistered from its shelf before it is moved. It gets a trigger collider
		// and its own grilling heat trigger at a constant 20.
		shelf.UnregisterMovable(pan);
		pan.gameObject.AddComponent<BoxCollider>().isTrigger = true;
		ContainerHeatTrigger grill = pan.gameObject.AddComponent<ContainerHeatTrigger>();
		TestGame.Set(grill, "thermalGoodnesType", GoodnesType.ThermalGrilled);
		grill.constHeat = 20f;
		Assert.Same(pan, grill.FindOwnerContainer());
		Assert.Same(grill, pan.OwnHeatTrigger);
		EngineLoop.Step(0.02f);
		Assert.Equal(20f, grill.Heat);
		// On the stove the pan's own trigger reports 180, and the stove takes on the pan's grilled
		// goodness type. Moving the pan away restores frying and 20.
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
	public void ALooseHolderCountsPartsPerColliderKeepsOnesThatSlipBackInAndColoursItsEffects()
	{
		TestGame.Career();
		SpawnPoint shelf = new GameObject("Shelf").AddComponent<SpawnPoint>();
		shelf.transform.position = new Vector3(0f, 0f, 5f);
		Container bowl = Game.KitchenServices.ObjectsFactory.CreateContainer(1, shelf, false, true, false);
		LooseObjectsHolder holder = TestGame.Place<LooseObjectsHolder>("Flour", bowl.transform.position, true);
		holder.transform.SetParent(bowl.transform);
		holder.GetComponent<BoxCollider>().size = new Vector3(1f, 1f, 1f);
		// The holder stays inactive while the visuals component is added and wired. Unity does not
		// wake components on an inactive object, so the references are in place before activation.
		holder.gameObject.SetActive(false);
		LooseObjectsHolderVisuals visuals = holder.gameObject.AddComponent<LooseObjectsHolderVisuals>();
		ParticleSystem puff = new GameObject("Puff").AddComponent<ParticleSystem>();
		TestGame.Set(visuals, "looseObjectsHolder", holder);
		TestGame.Set(visuals, "insertionParticlesTemplate", puff);
		visuals.VFXParticleType = VFXType.LooseEjection;
		holder.gameObject.SetActive(true);
		List<ProductPartLooseComponent> added = new List<ProductPartLooseComponent>(), removed = new List<ProductPartLooseComponent>();
		holder.LooseProductAdded += added.Add;
		holder.LooseProductsRemoved += removed.Add;
		// Each pile is a loose product with a set quantity and powdery flag, spawned apart along x
		// so it starts outside the holder.
		ProductPartLooseComponent Pile(int id, float quantity, float x, bool powdery)
		{
			ProductPart part = Loose(id, new Vector3(x, 0f, 0f));
			part.stats.quantity = quantity;
			ProductPartLooseComponent loose = part.GetComponent<ProductPartLooseComponent>();
			TestGame.Set(loose, "isPowdery", powdery);
			return loose;
		}
		ProductPartLooseComponent flour = Pile(7100, 1f, 10f, false), moreFlour = Pile(7100, 1.5f, 12f, false), sugar = Pile(7102, 3f, 14f, true);
		// All three piles are moved into the holder in a single step.
		flour.transform.position = moreFlour.transform.position = sugar.transform.position = holder.transform.position + new Vector3(0f, 0.05f, 0f);
		EngineLoop.Step(0.02f);
		Assert.Equal(3, added.Count);
		Assert.Same(holder, flour.LooseObjectsHolder);
		// Per-ID totals: flour 1 + 1.5 = 2.5 and sugar 3. The largest is sugar, so 7102 is the
		// most-quantity ID and the ID shown by the pouring GUI.
		Assert.Equal(2.5f, holder.LooseProductsAmountRead[7100]);
		Assert.Equal(3f, holder.LooseProductsAmountRead[7102]);
		Assert.Equal(7102, holder.MostQuantityProductID);
		Assert.Same(bowl, GUIKitchen.Me.pouring.Container);
		Assert.Equal(7102, GUIKitchen.Me.pouring.ProductID);
		// Exactly one insertion particle system is spawned, playing in the colour the test
		// expects.
		ParticleSystem insertion = Assert.Single(visuals.GetComponentsInChildren<ParticleSystem>());
		Assert.Equal(new Color(0.95f, 0.9f, 0.8f, 1f), insertion.main.startColor.color);
		Assert.True(insertion.isPlaying);

		// Sugar leaves for a single step and comes back, and after 10 frames nothing is removed
		// and the most-quantity ID is unchanged.
		sugar.transform.position = new Vector3(20f, 0f, 0f);
		EngineLoop.Step(0.02f);
		sugar.transform.position = holder.transform.position;
		EngineLoop.RunFrames(10, 0.02f);
		Assert.Empty(removed);
		Assert.Equal(7102, holder.MostQuantityProductID);

		// Once sugar stays out, it is not removed after 3 frames but is removed by 8. The
		// most-quantity ID then falls back to flour's 7100.
		sugar.transform.position = new Vector3(20f, 0f, 0f);
		EngineLoop.RunFrames(3, 0.02f);
		Assert.Empty(removed);
		EngineLoop.RunFrames(5, 0.02f);
		Assert.Equal(new[] { sugar }, removed);
		Assert.Null(sugar.LooseObjectsHolder);
		Assert.Equal(7100, holder.MostQuantityProductID);
		// The ejection effect is placed where the sugar lies, with the same colour on its
		// particles and on its brush.
		QualityVFXController ejection = Object.FindObjectOfType<QualityVFXController>();
		Assert.Equal(sugar.transform.position, ejection.transform.position);
		Assert.Equal(new Color(0.98f, 0.97f, 0.93f, 1f), ejection.GetComponent<ParticleSystem>().main.startColor.color);
		Assert.Equal(new Color(0.98f, 0.97f, 0.93f, 1f), ejection.GetComponentInChildren<Brush>(true).Color);
		// After 60 frames, the insertion particle system is gone from the visuals.
		EngineLoop.RunFrames(60, 0.02f);
		Assert.Empty(visuals.GetComponentsInChildren<ParticleSystem>());

		// Destroying a counted part removes its quantity: 2.5 - 1 leaves 1.5 for ID 7100.
		Object.DestroyImmediate(flour.gameObject);
		Assert.Equal(1.5f, holder.LooseProductsAmountRead[7100]);
	}
}
