/*
 * Exercises the bemar tray of the pizza kitchen. StartPizza loads the pizza game and stores the
 * drawer's first tray in a static field, detached from its slot. Each test then fills, empties,
 * saves, loads or moves that tray. Products arrive from held parts, a sphere trigger, a stock
 * object or direct calls on BemarContainsComponent. The tests check the resulting weights, IDs,
 * events, decoration values and drawer state. Kitchen resolves paths under PizzaSkillSystem's
 * transform. Solid adds a Rigidbody to a placed component, which Unity needs before trigger
 * contacts can be reported.
 */
using System.Collections.Generic;
using CS.GUI;
using Pizza;
using Pizza.Decoration;
using UnityEngine;
using Xunit;

public class BemarTests
{
	/// <summary>
	/// Set again by StartPizza in every test and shared by all methods, so it is valid only after
	/// StartPizza has run.
	/// </summary>
	private static BemarBase bemar;

	private static void StartPizza()
	{
		TestGame.Pizza();
		bemar = Kitchen("DecorationStand/BemarsFrame/Drawer/Slot0/Bemar").GetComponent<BemarBase>();
		// Unregistering leaves the tray without an owner slot, so each test decides where it goes.
		bemar.OwnerSpawnPoint.UnregisterMovable();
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
		// Events are recorded in order and compared at the end. "set" is expected only for the
		// first product, and "quantity" after each change.
		contains.OnContainsSet += (_, id, type, grams) => events.Add($"set {id} {type} {grams}");
		contains.OnQuantityChanged += (_, grams) => events.Add($"quantity {grams}");
		contains.OnCleared += () => events.Add("cleared");
		Assert.True(contains.IsEmpty);

		ProductPart part = Solid<ProductPart>(Vector3.zero);
		part.stats = new ProductPartStats { productID = 7000, quantity = 30 };
		// Registering the part on the main spawn point puts it in hand. Clicking the tray
		// transfers its 30 g, and the part is gone within two frames.
		Player.Me.MainSpawnPoint.RegisterMovable(part, false, false);
		KitchenObjectsTests.Click(bemar.transform.position);
		EngineLoop.RunFrames(2, 0.02f);
		Assert.True(part == null);
		Assert.Equal((7000, BemarInsidesType.Whole, 30f, 300f), (contains.CurrentContainsID, contains.CurrentInsidesType, contains.CurrentGramsWeight, contains.CurrentContainsMaximumGramsWeight));
		ProductPart second = Solid<ProductPart>(Vector3.zero);
		second.stats = new ProductPartStats { productID = 7000, quantity = 10 };
		Player.Me.MainSpawnPoint.RegisterMovable(second, false, false);
		KitchenObjectsTests.Click(bemar.transform.position);
		EngineLoop.RunFrames(2, 0.02f);
		Assert.True(second == null);
		Assert.Equal(40f, contains.CurrentGramsWeight);

		// A sphere trigger at the tray's position adds its 5 g quantity without a click, bringing
		// the total from 40 to 50.
		VirtualProductSphereTrigger sphere = Solid<VirtualProductSphereTrigger>(bemar.transform.position);
		sphere.virtualProducts[new ProductPartStats { productID = 7000 }] = 2f;
		sphere.quantity = 5f;
		EngineLoop.RunFrames(2, 0.02f);
		Assert.Equal(50f, contains.CurrentGramsWeight);
		Assert.Equal(new[] { "set 7000 Whole 30", "quantity 30", "quantity 40", "quantity 50" }, events);

		// Asking for 100 g returns only the 50 g held and reports ID 7000. The ID then resets to
		// int.MinValue and "cleared" is raised.
		Assert.Equal(50f, contains.TakeOutIngredient(100f, out int taken));
		Assert.Equal(7000, taken);
		Assert.Equal(int.MinValue, contains.CurrentContainsID);
		Assert.Equal("cleared", events[^1]);

		// The save is taken after two sauce fills and before the tray is emptied. The loaded ID of
		// 4 shows that the second fill did not replace the first.
		bemar.DebugFillWithIngredient(4, BemarInsidesType.Sauce);
		bemar.DebugFillWithIngredient(5, BemarInsidesType.Sauce);
		MovableSave save = bemar.SaveMovable();
		contains.TakeOutIngredient(5000f, out _);
		var loaded = new List<BemarContainsComponent.AddType>();
		// ProductAdded is static, so the handler is removed right after loading to keep it out of
		// later tests. Loading reports exactly one Load addition, restoring 1000 g and sauce
		// recipe 4.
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
		// An empty tray refuses 7001 as Whole but takes 50 g Sliced. After that it refuses another
		// insides type and amounts past its maximum, both 400 g and 1000 g.
		Assert.False(contains.CanAddProduct(7001, 10f, BemarInsidesType.Whole));
		Assert.True(contains.TryAddIngredient(7001, 50f, BemarInsidesType.Sliced, BemarContainsComponent.AddType.FromCutter));
		Assert.False(contains.CanAddProduct(7001, 10f, BemarInsidesType.Grated));
		Assert.False(contains.CanAddProduct(7001, 400f, BemarInsidesType.Sliced));
		Assert.True(contains.TryAddIngredient(7001, 1000f, BemarInsidesType.Sliced, out float added, BemarContainsComponent.AddType.ByHand) == false);
		// With overflow enabled, all 1000 g are added past the maximum, giving 1050 g with nothing
		// more to take. 7001 Sliced then creates product 7002.
		contains.SetProductVolumeOverflowEnabled(true);
		Assert.True(contains.TryAddIngredient(7001, 1000f, BemarInsidesType.Sliced, out added, BemarContainsComponent.AddType.ByHand));
		Assert.Equal((1000f, 1050f, 0f), (added, contains.CurrentGramsWeight, contains.GramsWeightCanTake));
		Assert.Equal(7002, contains.CurrentContainsIDToCreate);

		// With the perk unlocked and the pizza placed, taking 100 g still returns 100 g. The
		// weight left is 400 g rather than 1050 − 100 = 950 g.
		SkillSystem.TryGetPerkStatic<InfiniteBemarPizzaPerk>(out var perk);
		perk.ForceSetUnlock(true);
		bemar.AfterOnPizzaPlace();
		Assert.Equal(100f, contains.TakeOutIngredient(100f, out _));
		Assert.Equal(400f, contains.CurrentGramsWeight);
	}

	[Fact]
	public void TrayInTheStandRefreshesItsFlagsAndFeedsTheDecorationWindow()
	{
		StartPizza();
		var stand = Kitchen("DecorationStand").GetComponent<PizzaDecorationStand>();
		// In the drawer slot the tray counts as in the stand, but it is not yet ready to enter
		// decoration.
		ActionsManager.Me.Move(bemar, Kitchen("DecorationStand/BemarsFrame/Drawer/Slot0").GetComponent<SpawnPoint>());
		Assert.True(bemar.IsInDecorationStand && !bemar.IsInDecorationStandReadyToEnterDecoration);

		// A DummyMovable given a PizzaBase component serves as the pizza on the stand's spot.
		ActionsManager.Me.Move(Solid<DummyMovable>(Vector3.zero).gameObject.AddComponent<PizzaBase>().GetComponent<DummyMovable>(), Kitchen("DecorationStand/PizzaSpot").GetComponent<SpawnPoint>());
		bemar.DebugFillWithIngredient(7000, BemarInsidesType.Whole);
		// LockedStand is static and is set back to null below. With it set, a filled tray and a
		// hover, the tray becomes ready and feeds the decorate window.
		Stand.LockedStand = stand;
		bemar.OnHover(true, false);
		EngineLoop.RunFrames(2, 0.02f);
		Assert.True(bemar.IsInDecorationStandReadyToEnterDecoration && bemar.DecorateEnabled);
		GUIPizzaDecorateWindow window = GUIKitchen.Me.pizzaDecorateWindow;
		Assert.Same(bemar, window.Hovered);
		// A Whole 7000 fill shows 300 g held, a 300 g capacity and 100 g per hand.
		Assert.Equal(("product_7000", "300g", "300g", "100g", "Product7000Icon"), (bemar.DecorateNameKey, bemar.DecorateInBemarValue, bemar.DecorateBemarCapacity, bemar.DecorateInHandValue, bemar.DecorateIcon.name));
		Assert.Equal(PizzaDecorationInputSystemType.SmallSizeWhole, bemar.GetInputType());

		// A left click makes the tray the stand's current input provider, after which it can no
		// longer enter decoration.
		bemar.OnLeftClick();
		Assert.Same(bemar, stand.FlowManager.CurrentInputProvider);
		Assert.False(bemar.CanEnterDecoration);
		bemar.OnHover(false, false);
		Stand.LockedStand = null;

		bemar.BemarContains.TakeOutIngredient(300f, out _);
		bemar.DebugFillWithIngredient(7001, BemarInsidesType.Grated);
		// Refilled with 7001 Grated, the tray switches input to Topping, shows "~600g" in hand and
		// decorates with product 7003.
		Assert.Equal((PizzaDecorationInputSystemType.Topping, "~600g", 7003), (bemar.GetInputType(), bemar.DecorateInHandValue, bemar.DecorationProductId));
		bemar.BemarContains.TakeOutIngredient(300f, out _);
		// A sauce fill (ID 99) uses a custom icon, shows "-" in hand and has a 1000 ml capacity.
		bemar.DebugFillWithIngredient(99, BemarInsidesType.Sauce);
		Assert.True(bemar.DecorateUseCustomIcon);
		Assert.Equal(("-", "1000ml", PizzaDecorationInputSystemType.Sauce), (bemar.DecorateInHandValue, bemar.DecorateBemarCapacity, bemar.GetInputType()));
	}

	[Fact]
	public void DrawerMovesSavesItsPositionAndTraysGoToTheirRememberedSlot()
	{
		StartPizza();
		var frame = Kitchen("DecorationStand/BemarsFrame").GetComponent<BemarsFrame>();
		var drawer = Kitchen("DecorationStand/BemarsFrame/Drawer").GetComponent<BemarsDrawer>();
		SpawnPoint slot = Kitchen("DecorationStand/BemarsFrame/Drawer/Slot0").GetComponent<SpawnPoint>();
		// The slot collider starts disabled. Holding V for 30 frames of 0.02 s over the frame
		// pulls the drawer to local z 1 and unlocks it from the stand.
		Assert.False(slot.GetComponent<BoxCollider>().enabled);
		ActionsManager.Me.Move(bemar, slot);
		frame.OnHover(true, false);
		InputState.SetKey(KeyCode.V, true);
		EngineLoop.RunFrames(30, 0.02f);
		InputState.SetKey(KeyCode.V, false);
		Assert.False(drawer.IsLockedInStand);
		Assert.Equal(new Vector3(0f, 0f, 1f), drawer.transform.localPosition);
		// QuickSave stores the open drawer. Closing it with MoveToPositionImmediate(0) leaves the
		// collider off. Loading the save reopens the drawer, enables the collider and puts the
		// tray back into slot 0.
		Game.SaveLoadManager.QuickSave();

		drawer.MoveToPositionImmediate(0);
		frame.UpdateDrawerSpawnPoints();
		Assert.False(slot.GetComponent<BoxCollider>().enabled);
		Game.SaveLoadManager.Load(Game.SaveLoadManager.SavePath, false).ApplyLoad();
		Assert.Equal(new Vector3(0f, 0f, 1f), drawer.transform.localPosition);
		Assert.True(slot.GetComponent<BoxCollider>().enabled);
		Assert.Same(bemar, slot.spawn);

		// Copies attached to drawer preset 0 stay active, while preset 1 deactivates them after
		// one frame.
		foreach (int preset in new[] { 0, 1 })
		{
			BemarBase tray = Object.Instantiate(bemar);
			tray.BemarDarwer.LoadData(new BemarDrawerComponentSave { DrawerPresetID = preset, IsAttachedToDrawer = true });
			EngineLoop.RunFrames(1, 0.02f);
			Assert.Equal(preset == 0, tray.gameObject.activeSelf);
		}
	}

	[Fact]
	public void TrayFillsFromStockOnlyAsTheContextCheckAllows()
	{
		StartPizza();
		var stock = Kitchen("Stock7000").GetComponent<InfiniteProduct>();
		// With the stock in hand, one click on the tray adds 30 g of 7000.
		ActionsManager.Me.Pick(stock);
		KitchenObjectsTests.Click(bemar.transform.position);
		Assert.Equal((7000, 30f), (bemar.BemarContains.CurrentContainsID, bemar.BemarContains.CurrentGramsWeight));

		var src = stock.GetComponent<ContextObjectData>();
		var dst = bemar.GetComponent<ContextObjectData>();
		// Tilted 45° about x, the tray takes nothing and the context check fails. Level again, the
		// check passes with the arguments in either order.
		bemar.transform.rotation = Quaternion.Euler(45f, 0f, 0f);
		KitchenObjectsTests.Click(bemar.transform.position);
		Assert.Equal(30f, bemar.BemarContains.CurrentGramsWeight);
		Assert.False(BemarFillProductStrategyContextCheck.CheckStrategyContextObjects(src, dst));
		bemar.transform.rotation = Quaternion.identity;
		Assert.True(BemarFillProductStrategyContextCheck.CheckStrategyContextObjects(src, dst));
		Assert.True(BemarFillProductStrategyContextCheck.CheckStrategyContextObjects(dst, src));
		// A different product ID fails the check, and so do fresh stats that set only productID
		// 7000.
		stock.stats.productID = 7001;
		Assert.False(BemarFillProductStrategyContextCheck.CheckStrategyContextObjects(src, dst));
		stock.stats = new ProductPartStats { productID = 7000 };
		Assert.False(BemarFillProductStrategyContextCheck.CheckStrategyContextObjects(src, dst));
		// Filling up to 300 g fails the check even with 30 g of stock in hand; 300 g is the Whole
		// maximum seen in the first test.
		bemar.BemarContains.TryAddIngredient(7000, 270f, BemarInsidesType.Whole, BemarContainsComponent.AddType.Debug);
		stock.stats.quantity = 30f;
		Assert.False(BemarFillProductStrategyContextCheck.CheckStrategyContextObjects(src, dst));
	}
}
