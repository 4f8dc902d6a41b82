/*
 * Drives baking mode through the running game with simulated clicks and key presses. Each test
 * starts the bakery with StartBaking. It then uses helpers that fill a bowl with dough, pour it
 * into a named form slot, pick up the cookie sheet or a tin cake, and drop items on the checkout
 * tray. Pour, PickSheet and PickTinCake search for scene objects that exist only after StartBaking
 * has loaded the bakery, so they must run after it. The tests check cake volume, portions, baking,
 * stacking and saves, the tray's placement rules, the counter sale, the checkout analyzer and the
 * phone arrow.
 */
using System.Collections.Generic;
using System.Linq;
using Baking;
using Baking.Checkout;
using Baking.GUI.PhoneUI;
using Spawnpoints.Baking;
using UnityEngine;
using Xunit;

public class BakingTests
{
	internal static void StartBaking()
	{
		TestGame.Start();
		GameManager.Me.StartBaking("bakery", false);
		// Waiting for DuringGame makes sure the forms, oven, tray and stand exist before any
		// helper searches for them.
		TestGame.RunUntil(() => GameManager.DuringGame);
	}

	/// <summary>
	/// Clicks the form's slot with a bowl of the dough products in hand; the bowl is left in hand.
	/// </summary>
	internal static Cake Pour(string slot, params (int id, float ml)[] dough)
	{
		// The bowl is a bare Container with one ProductPart child per (id, ml) pair, so each pair
		// becomes a separate part in the bowl.
		Container bowl = new GameObject("Bowl").AddComponent<Container>();
		foreach ((int id, float ml) in dough)
		{
			ProductPart part = new GameObject("Dough").AddComponent<ProductPart>();
			part.stats.productID = id;
			part.stats.quantity = ml;
			part.transform.SetParent(bowl.transform);
		}
		ActionsManager.Me.Pick(bowl);
		// Slots are matched as "parent name/slot name", such as "CookieSheet/Slot1". Single throws
		// if no slot, or more than one, matches.
		BakingFormDoughSlot formSlot = Object.FindObjectsOfType<BakingFormDoughSlot>().Single(found => found.transform.parent.name + "/" + found.name == slot);
		KitchenObjectsTests.Click(formSlot.transform.position);
		ActionsManager.Me.Remove(bowl);
		// The cake is read from the slot after the click. A second pour into the same slot returns
		// the same Cake, which is how the first test grows one cake from 240 to 1200 ml.
		return formSlot.CurrentCake;
	}

	[Fact]
	public void CakePouredInAFormRecalculatesBakesSumsItsStackAndIsRestoredFromItsSave()
	{
		StartBaking();
		// 240 ml of product 906 gives one layer with a preferred bake time of 180 s.
		Cake cake = Pour("CakeTin/Slot", (906, 240f));
		Assert.True(cake.IsInForm);
		Assert.Single(cake.Layers.Layers);
		Assert.Equal(240f, cake.MillilitersVolume);
		Assert.Equal(180f, cake.BakingParameters.PreferredSecondsTime, 3);
		// Pouring 960 ml more into the same tin gives 240 + 960 = 1200 ml. At the asserted 3 cm
		// height that is 4 portions, and the minimum bake points become 180 × 900.
		Pour("CakeTin/Slot", (907, 960f));
		Assert.Equal(1200f, cake.MillilitersVolume);
		Assert.Equal(3f, cake.CentimetersHeight, 3);
		Assert.Equal(4f, cake.CurrentPortionCount);
		Assert.Equal(180f * 900f, cake.BakingParameters.MinimumBakePoints, 1);

		// Each call passes 450, half of the 900 in that minimum. One call leaves the cake raw, and
		// the second makes it properly baked with a score of 100.
		cake.ModifyBakePoints(180f, 450f);
		Assert.False(cake.IsBaked());
		Assert.Equal(InternalBakeState.Raw, cake.BakeState.InternalState);
		cake.ModifyBakePoints(180f, 450f);
		Assert.True(cake.BakeState.IsProperlyBaked);
		Assert.Equal(100f, cake.Score);

		// The same dough on the cookie sheet counts 36 ml as 0.5 portion.
		Cake cookie = Pour("CookieSheet/Slot1", (906, 36f));
		Assert.Equal(0.5f, cookie.CurrentPortionCount);
		ActionsManager.Me.Pick(cookie);
		// Dropping the cookie on the cake's "Stack" spawn point stacks it. Whole-stack queries
		// then give the same result from either cake, and ingredient IDs list the base's layers
		// before the cookie's.
		ActionsManager.Me.Drop(cake.transform.Find("Stack").GetComponent<SpawnPoint>());
		Assert.Same(cookie, cake.StackingComponent.StackedCake);
		Assert.Equal(new[] { cake, cookie }, cookie.StackingComponent.GetWholeStackCakes());
		Assert.Equal(132.6f, cake.GetCost(), 3);
		Assert.Equal(new[] { 906, 907, 906 }, cake.GetAllCakeIngredientsIDs());
		Assert.Equal(2.76f, cake.GetAllHashtags()["#fruity"], 3);
		Assert.Equal(new[] { "#round" }, cake.GetBinaryHashtags());
		// The stack holds 4 + 0.5 portions. 1236 is the stack's 1200 + 36 ml, so the expected
		// score is 100 scaled by the baked base's share of the volume.
		Assert.Equal(4.5f, cake.WholeStackCurrentPortionCount);
		Assert.Equal(100f * 1200f / 1236f, cake.Score, 3);

		// A fresh 10 ml cake receives the base cake's save. Its volume, bake points, portion
		// count, "#round" tag and "#sweet" value must then match the base, not its own pour.
		Cake restored = Pour("CookieSheet/Slot2", (907, 10f));
		restored.ApplySave((CakeSave)cake.SaveMovable());
		Assert.Equal((cake.MillilitersVolume, cake.BakePoints, cake.MaxPortionCount, "#round"), (restored.MillilitersVolume, restored.BakePoints, restored.MaxPortionCount, restored.FormDerivedTag));
		Assert.Equal(cake.GetAllHashtags()["#sweet"], restored.GetAllHashtags()["#sweet"]);
	}

	/// <summary>
	/// Picks the cookie sheet up by clicking its rim with empty hands.
	/// </summary>
	internal static DummyBakingForm PickSheet()
	{
		DummyBakingForm sheet = GameObject.Find("CookieSheet").GetComponent<DummyBakingForm>();
		// The 0.13 x offset from the sheet's origin is the point this test clicks so that the
		// sheet itself is taken into the hand.
		KitchenObjectsTests.Click(sheet.transform.position + new Vector3(0.13f, 0f, 0f));
		Assert.Same(sheet, Player.Me.ActiveMovable);
		return sheet;
	}

	[Fact]
	public void FormOnTheOvenShelfBakesItsCakesWhileTheOvenIsOn()
	{
		StartBaking();
		Cake cookie = Pour("CookieSheet/Slot1", (906, 36f));
		Transform oven = GameObject.Find("Oven").transform;
		DummyBakingForm sheet = PickSheet();
		// Clicking the shelf with the sheet in hand places it there and empties the hand.
		KitchenObjectsTests.Click(oven.Find("Shelf").position);
		Assert.Same(oven.Find("Shelf").GetComponent<SpawnPoint>(), sheet.OwnerSpawnPoint);
		Assert.Null(Player.Me.ActiveMovable);
		// With the knob still off, 100 one-second frames add no bake points.
		EngineLoop.RunFrames(100, 1f);
		Assert.Equal(0f, cookie.BakePoints);
		KitchenObjectsTests.Click(oven.Find("Knob").position);
		// Clicking the knob turns the oven on, and 300 s then bakes the cookie. The next knob
		// click turns it off, and the bake points stay frozen for the following 100 s.
		EngineLoop.RunFrames(300, 1f);
		Assert.True(cookie.IsBaked());
		KitchenObjectsTests.Click(oven.Find("Knob").position);
		float points = cookie.BakePoints;
		EngineLoop.RunFrames(100, 1f);
		Assert.Equal(points, cookie.BakePoints);
	}

	/// <summary>
	/// Every access searches the scene again, so the value always follows the tray of the game that
	/// is currently running.
	/// </summary>
	internal static BakingCheckoutTray Tray => Object.FindObjectOfType<BakingCheckoutTray>();

	/// <summary>
	/// This point lies 0.4 left and 0.25 behind the tray's origin. Tests click it for each drop and
	/// let the tray choose the final position itself.
	/// </summary>
	internal static Vector3 FreeTraySpot => Tray.transform.position + new Vector3(-0.4f, 0f, -0.25f);

	/// <summary>
	/// Pours a cake into the tin and picks it up by clicking it with empty hands.
	/// </summary>
	internal static Cake PickTinCake(float ml)
	{
		Cake cake = Pour("CakeTin/Slot", (906, ml));
		KitchenObjectsTests.Click(cake.transform.position);
		Assert.Same(cake, Player.Me.ActiveMovable);
		return cake;
	}

	[Fact]
	public void CheckoutTrayReportsEveryDropRefusesBlockedOrTooTallStacksAndEmptyForms()
	{
		StartBaking();
		int reported = 0;
		// Counts BoundsSpawnpointClicked events. All three tray clicks below raise one, whether
		// the drop is refused or carried out.
		Game.Services.GetService<BakingService>().OthersEvents.BoundsSpawnpointClicked += _ => reported++;
		Cake cake = PickTinCake(1200f);
		SpawnPoint top = cake.transform.Find("Stack").GetComponent<SpawnPoint>();
		// A movable registered on the cake's "Stack" point makes the tray refuse the cake, which
		// stays in hand.
		top.RegisterMovable(new GameObject("Candle").AddComponent<DummyMovable>(), false, false);
		KitchenObjectsTests.Click(FreeTraySpot);
		Assert.Same(cake, Player.Me.ActiveMovable);

		top.UnregisterMovable();
		// With the candle removed, a 0.1 × 0.02 × 0.1 box collider 5 cm above whereToMove still
		// makes the tray refuse the drop.
		GameObject shelf = new GameObject("Shelf");
		shelf.AddComponent<BoxCollider>().size = new Vector3(0.1f, 0.02f, 0.1f);
		shelf.transform.position = Tray.whereToMove.position + new Vector3(0f, 0.05f, 0f);
		KitchenObjectsTests.Click(FreeTraySpot);
		Assert.Same(cake, Player.Me.ActiveMovable);

		// Once the box is destroyed the drop goes through: the tray becomes the cake's owner and
		// the checkout stand lists the cake.
		Object.DestroyImmediate(shelf);
		KitchenObjectsTests.Click(FreeTraySpot);
		Assert.Same(Tray, cake.OwnerSpawnPoint);
		Assert.Equal(3, reported);
		Assert.Equal(new[] { cake }, Object.FindObjectOfType<BakingCheckoutStand>().Cakes);

		// No dough was poured in this test, so the sheet is empty and CanTake refuses it.
		Assert.False(Tray.CanTake(PickSheet()));
	}

	/// <summary>
	/// Rounds the x and z offsets from the tray origin to three places, so positions can be
	/// compared exactly as doubles.
	/// </summary>
	private static (double, double) OnTray(Component item) => (System.Math.Round(item.transform.position.x - Tray.transform.position.x, 3), System.Math.Round(item.transform.position.z - Tray.transform.position.z, 3));

	[Fact]
	public void TrayBreaksFormsAndContainersPlacingKindBesideKindElseByRowScanReservingSpotsInTheBatch()
	{
		StartBaking();
		Cake first = Pour("CookieSheet/Slot1", (906, 36f)), second = Pour("CookieSheet/Slot2", (906, 36f));
		PickSheet();
		// Dropping the sheet breaks it open. Its two cookies leave the form and land side by side
		// at x 0.4, z 0.2 and −0.01, height 1.05, while the sheet stays in hand until it is
		// removed.
		KitchenObjectsTests.Click(FreeTraySpot);
		Assert.Equal((0.4, 0.2), OnTray(first));
		Assert.Equal((0.4, -0.01), OnTray(second));
		Assert.Equal(1.05f, first.transform.position.y, 3);
		Assert.False(first.IsInForm || second.IsInForm);
		ActionsManager.Me.Remove(Player.Me.ActiveMovable);

		// A plate holding two 0.1 m cupcake movables is dropped next. Each cupcake is given
		// assetId 2 by overwriting its serialized fields. They land at x 0.45 and 0.34 on the z
		// −0.2 row, making four tray movables in all.
		Container plate = new GameObject("Plate").AddComponent<Container>();
		DummyMovable[] cupcakes = Enumerable.Range(0, 2).Select(_ => new GameObject("Cupcake").AddComponent<DummyMovable>()).ToArray();
		foreach (DummyMovable cupcake in cupcakes)
		{
			cupcake.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.1f, 0.1f, 0.1f);
			cupcake.gameObject.AddComponent<MeshRenderer>();
			cupcake.gameObject.AddComponent<MovablePhysics>();
			JsonUtility.FromJsonOverwrite("{\"assetId\": 2}", cupcake);
			cupcake.transform.SetParent(plate.transform);
		}
		ActionsManager.Me.Pick(plate);
		KitchenObjectsTests.Click(FreeTraySpot);
		Assert.Equal((0.45, -0.2), OnTray(cupcakes[0]));
		Assert.Equal((0.34, -0.2), OnTray(cupcakes[1]));
		Assert.Equal(4, Tray.Movables.Count);
	}

	private static BakingCheckoutProcess RingTheCounter()
	{
		BakingCheckoutStand stand = Object.FindObjectOfType<BakingCheckoutStand>();
		// Clicks 1 m right of and 1 m above the stand's origin to ring the counter, then returns
		// the stand's sale process.
		KitchenObjectsTests.Click(stand.transform.position + new Vector3(1f, 1f, 0f));
		return stand.GetComponent<BakingCheckoutProcess>();
	}

	[Fact]
	public void CounterSaleScoresTheClientsPortionsThenSellsEachCakeAndUnlocksTheCameraAndSkippingEndsAtOnce()
	{
		StartBaking();
		Cake cake = PickTinCake(1200f);
		// Bake points are added to the tin cake before it goes to the tray. The cookie added next
		// is not baked.
		cake.ModifyBakePoints(180f, 900f);
		KitchenObjectsTests.Click(FreeTraySpot);
		Cake cookie = Pour("CookieSheet/Slot1", (906, 36f));
		PickSheet();
		KitchenObjectsTests.Click(FreeTraySpot);
		ActionsManager.Me.Remove(Player.Me.ActiveMovable);
		BakingService service = Game.Services.GetService<BakingService>();
		float cash = PlayerStats.Me.Cash;

		BakingCheckoutProcess process = RingTheCounter();
		BakingCheckoutCamera camera = process.GetComponent<BakingCheckoutCamera>();
		Assert.True(process.IsSelling && camera.IsLocked);
		// During the sale the stand lists only the cookie. The single client takes the tin cake:
		// type Cake, 4 portions, bought, and four reactions split between Heart and Wow.
		Assert.Equal(new[] { cookie }, Object.FindObjectOfType<BakingCheckoutStand>().Cakes);
		BakingCheckoutSoldPastriesData client = Assert.Single(process.SoldPastriesData);
		Assert.Equal((0, BakingClient.IdentifyCakeTypesByClient.Cake, 4, true), (client.ClientId, client.CakeType, client.Portions, client.PastriesWasBought));
		int hearts = client.SocialQualityReactions.GetValueOrDefault(SocialReactionType.Heart);
		Assert.Equal(4, hearts + client.SocialQualityReactions.GetValueOrDefault(SocialReactionType.Wow));

		// After the sale the sold cake is destroyed and the cookie remains. The camera is
		// unlocked, cash rises by 60, and the client scores 5 per portion if any heart was given,
		// else 3.
		TestGame.RunUntil(() => !process.IsSelling);
		Assert.True(cake == null && cookie != null && !camera.IsLocked && FpsCamera.Me.CameraActive);
		Assert.Equal(cash + 60f, PlayerStats.Me.Cash);
		Assert.Equal((60f, 4f * (hearts > 0 ? 5f : 3f)), (client.Income, client.Score));
		Assert.Equal((1, 4f), (BakingStatisticCounter.Me.Data.CakesSold, BakingStatisticCounter.Me.Data.PortionSold));

		cake = PickTinCake(1200f);
		KitchenObjectsTests.Click(FreeTraySpot);
		process = RingTheCounter();
		// For a second sale, Return is pressed once CanStopSelling is set. Selling and the camera
		// lock end in that same step, and the cake is gone within 40 more frames.
		TestGame.RunUntil(() => process.CanStopSelling);
		InputState.SetKey(KeyCode.Return, true);
		EngineLoop.Step(0.02f);
		InputState.SetKey(KeyCode.Return, false);
		Assert.False(process.IsSelling || camera.IsLocked);
		EngineLoop.RunFrames(40, 1f / 60f);
		Assert.True(cake == null);
	}

	[Fact]
	public void AnalyzerTellsCookiesAtOrBelowThePortionThresholdFromCakesAndFindsTheDominantKind()
	{
		StartBaking();
		// Pours a tin cake of the given volume, picks it up and drops it on the tray.
		Cake Counter(float ml)
		{
			Cake cake = PickTinCake(ml);
			KitchenObjectsTests.Click(FreeTraySpot);
			return cake;
		}
		Assert.False(BakingCheckoutAnalyzer.IsAnyCakeOnCheckout());
		// The 600 ml tin cake is grouped with the 36 ml cookie below. So a 600 ml tin cake is at
		// or below the cookie threshold, and a 1200 ml cake is above it.
		Cake big = Counter(1200f), edge = Counter(600f), cookie = Pour("CookieSheet/Slot1", (907, 36f));
		Assert.True(BakingCheckoutAnalyzer.IsAnyCakeOnCheckout());
		List<Cake> none = new List<Cake>(), cookies = new List<Cake> { edge, cookie }, all = new List<Cake> { edge, cookie, big };
		// An empty list counts as both cookies-only and cake-only, and its dominant kind is Cake.
		Assert.True(BakingCheckoutAnalyzer.IsCookiesOnly(none) && BakingCheckoutAnalyzer.IsCakeOnly(none));
		Assert.Equal(BakingClient.IdentifyCakeTypesByClient.Cake, BakingCheckoutAnalyzer.GetDominant(none));
		Assert.True(BakingCheckoutAnalyzer.IsCookiesOnly(cookies) && !BakingCheckoutAnalyzer.IsCakeOnly(all) && !BakingCheckoutAnalyzer.IsCookiesOnly(all));
		// edge gives 2 portions and the cookie 0.5, so the cookies total 2.5 against the big
		// cake's 4, and Cake dominates.
		Assert.Equal((1, 2, 4f, 2.5f), (BakingCheckoutAnalyzer.CakesCount(all), BakingCheckoutAnalyzer.CookiesCount(all), BakingCheckoutAnalyzer.CakesPortionCount(all), BakingCheckoutAnalyzer.CookiesPortionCount(all)));
		Assert.Same(big, BakingCheckoutAnalyzer.FindBiggestCake(all));
		Assert.Equal(BakingClient.IdentifyCakeTypesByClient.Cake, BakingCheckoutAnalyzer.GetDominant(all));
		// A second 600 ml cake raises the cookies to 3 items and 4.5 portions against 1 and 4, so
		// Cookies now dominate.
		all.Add(Counter(600f));
		Assert.Equal(BakingClient.IdentifyCakeTypesByClient.Cookies, BakingCheckoutAnalyzer.GetDominant(all));
	}

	[Fact]
	public void PhoneArrowFillsInProportionToTheToggleKeyHoldTowardsHiding()
	{
		StartBaking();
		PhoneController phone = PhoneController.Me;
		// Waiting until only the top bar shows and no animation runs means the key hold starts
		// from rest.
		TestGame.RunUntil(() => phone.State == PhoneController.PhoneState.OnlyTopBar && !phone.AnimationLocked);
		InputState.SetKey(KeyCode.V, true);
		// 43 frames of 1/60 s is about 0.72 s of holding V, which should fill the arrow to about
		// half (checked to one decimal).
		EngineLoop.RunFrames(43, 1f / 60f);
		InputState.SetKey(KeyCode.V, false);
		Assert.Equal(0.5f, phone.transform.Find("Arrow").GetComponent<UnityEngine.UI.Image>().fillAmount, 1);
	}
}
