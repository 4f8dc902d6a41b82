/*
 * Plays the shelter mode through scene objects and UI: a flying mutant's route and death, the
 * fast-delivery radio shop and its parcels, the day clock, the rifle and product hovers.
 * StartShelter starts a game, steps once and returns the scene's flying mutant, and most tests
 * begin with it. The shop helpers find the one active delivery window after a radio click, then
 * read or press its children by transform path. Click and LookAt aim the player at objects to
 * drive input.
 */
using System.Linq;
using CS.GUI;
using CS.InteractableDoor;
using Dreamteck.Splines;
using Shelter.GUI;
using Shelter.GUI.CaravanTrade;
using Shelter.GUI.Hovers;
using Shelter.Mutants;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShelterTests
{
	private static FlyingMutant StartShelter()
	{
		TestGame.Start();
		GameManager.Me.StartShelter("shelter", false, true);
		TestGame.RunUntil(() => GameManager.DuringGame);
		EngineLoop.Step(0.02f);
		// FindObjectOfType returns null if the scene holds no flying mutant.
		return Object.FindObjectOfType<FlyingMutant>();
	}

	[Fact]
	public void FlyingMutantFliesItsRouteHomeAndFallsOnceWhenShot()
	{
		FlyingMutant mutant = StartShelter();
		SplineComputer route = Object.FindObjectOfType<SplineComputer>();
		Vector3 spawn = Object.FindObjectOfType<MutantSpawnPoint>().Position;
		// The route starts and ends at the spawn point and has 4 to 6 points. After 30 steps of
		// 0.1 s, the mutant has left the spawn.
		Assert.Equal(spawn, route.Points[0]);
		Assert.Equal(spawn, route.Points.Last());
		Assert.InRange(route.Points.Length, 4, 6);
		EngineLoop.RunFrames(30, 0.1f);
		Assert.NotEqual(spawn, mutant.transform.position);

		// Kill stops movement at once, so five more steps leave the position unchanged.
		mutant.Kill();
		Vector3 stopped = mutant.transform.position;
		EngineLoop.RunFrames(5, 0.1f);
		Assert.Equal(stopped, mutant.transform.position);
		FlyingMutantAnimatorController relay = mutant.GetComponentInChildren<FlyingMutantAnimatorController>();
		Rigidbody body = mutant.GetComponent<Rigidbody>();
		// Fall before Shot does not switch to the ragdoll. After Shot turns on gravity, Fall swaps
		// Normal for Ragdoll.
		relay.Fall();
		Assert.False(mutant.transform.Find("Ragdoll").gameObject.activeSelf);
		relay.Shot();
		Assert.True(body.useGravity && !body.isKinematic);
		relay.Fall();
		Assert.True(mutant.transform.Find("Ragdoll").gameObject.activeSelf);
		Assert.False(mutant.transform.Find("Normal").gameObject.activeSelf);

		// With a collider 0.4 below it, the body is kinematic after one step while the ragdoll
		// parts stay dynamic. Twelve steps later, each part is kinematic without gravity.
		new GameObject("Ground").AddComponent<BoxCollider>().transform.position = new Vector3(0f, -0.4f, 20f);
		mutant.transform.position = new Vector3(0f, 0f, 20f);
		EngineLoop.Step(0.02f);
		Assert.True(body.isKinematic);
		Rigidbody[] ragdoll = mutant.transform.Find("Ragdoll").GetComponentsInChildren<Rigidbody>();
		Assert.DoesNotContain(ragdoll, part => part.isKinematic);
		EngineLoop.RunFrames(12, 0.1f);
		Assert.All(ragdoll, part => Assert.True(part.isKinematic && !part.useGravity));
	}

	[Fact]
	public void AFlyingMutantLeftWithoutAStartSpawnPointFliesNoRouteAndThrowsNothing()
	{
		// Copies the scene's mutant and clears its startSpawnPoint through TestGame.Set. Stderr is
		// captured over three steps and has to stay empty.
		FlyingMutant stray = Object.Instantiate(StartShelter());
		TestGame.Set(stray, "startSpawnPoint", null);
		System.IO.TextWriter stderr = System.Console.Error;
		System.IO.StringWriter errors = new System.IO.StringWriter();
		System.Console.SetError(errors);
		EngineLoop.RunFrames(3, 0.1f);
		System.Console.SetError(stderr);
		Assert.Equal("", errors.ToString());
	}

	private static GUIFastDelivery OpenShop()
	{
		KitchenObjectsTests.Click(Object.FindObjectOfType<FastDeliveryRadio>().transform.position);
		// Single throws unless exactly one delivery window is active after the radio click.
		return Object.FindObjectsOfType<GUIFastDelivery>().Single(shop => shop.gameObject.activeSelf);
	}

	private static GUICaravanTradeWindowList List(GUIFastDelivery shop, string name) => shop.transform.Find(name).GetComponent<GUICaravanTradeWindowList>();

	/// <summary>
	/// Only visible elements count, so entries hidden by search or tab drop out of the names.
	/// </summary>
	private static string[] Names(GUICaravanTradeWindowList list) => list.SpawnedElements.Where(e => e.gameObject.activeSelf).Select(e => e.Data.Name).ToArray();

	private static void Press(GUIFastDelivery shop, string path) => shop.transform.Find(path).GetComponent<Button>().onClick.Invoke();

	[Fact]
	public void FastDeliveryBuildsTabsSellsWithinFreeFundsAndLocksBuyingWhileAParcelIsOnItsWay()
	{
		StartShelter();
		// With 23.2 cash, two units at 9.6 each (19.2) fit but three (28.8) do not. So the second
		// More keeps the quantity at 2, and 4 is shown as left over.
		PlayerStats.Me.ForceSetCash(23.2f);
		GUIFastDelivery shop = OpenShop();
		GUICaravanTradeWindowList inventory = List(shop, "Inventory"), cart = List(shop, "Cart");
		Assert.Equal(new[] { "products_906", "products_908" }, Names(inventory));
		// Searching "cont" in the default tab shows nothing, and the Misc tab then lists the
		// container.
		shop.transform.Find("Search").GetComponent<TMP_InputField>().text = "cont";
		Assert.Empty(Names(inventory));
		shop.transform.Find("Tabs/Misc").GetComponent<GUIFastDeliveryTab>().Select();
		Assert.Equal(new[] { "containers_2" }, Names(inventory));

		inventory.SpawnedElements[0].Button.onClick.Invoke();
		GUICaravanTradeQuantityPopup popup = shop.GetComponentInChildren<GUICaravanTradeQuantityPopup>(true);
		Assert.True(popup.IsActive);
		Press(shop, "QuantityPopup/More");
		Assert.Equal(2, popup.Quantity);
		Press(shop, "QuantityPopup/More");
		Assert.Equal(2, popup.Quantity);
		Press(shop, "QuantityPopup/Ok");
		Assert.Equal(new[] { "containers_2" }, Names(cart));
		Assert.Equal(19.2f, shop.Cart.TotalValue, 3);
		Assert.Equal("4", shop.transform.Find("PlayerMoney/Label").GetComponent<TMP_Text>().text);
		// A second click on the item leaves the popup closed.
		inventory.SpawnedElements[0].Button.onClick.Invoke();
		Assert.False(popup.IsActive);

		Press(shop, "Confirm");
		// The delivery time shows 5. Confirming pays 19.2, empties the cart and records one
		// pending parcel.
		Assert.Equal("5", shop.transform.Find("ConfirmPopup/DeliveryTime").GetComponent<TMP_Text>().text);
		Press(shop, "ConfirmPopup/Yes");
		Assert.Equal(4f, PlayerStats.Me.Cash, 3);
		Assert.Empty(shop.Cart.Items);
		Assert.Single(Game.CurrentShelterGameService.Parcels.PendingParcels);

		// Reopened, the shop shows the ordered item in its cart and a lock, with Confirm disabled.
		// The first day start moves the parcel to incoming, and the second clears the cart and the
		// lock.
		Press(shop, "Cancel");
		Assert.False(shop.gameObject.activeSelf);
		OpenShop();
		Assert.Equal(new[] { "containers_2" }, Names(cart));
		Assert.True(shop.transform.Find("Lock").gameObject.activeSelf);
		Assert.False(shop.transform.Find("Confirm").GetComponent<Button>().interactable);
		Game.CurrentShelterGameService.DayFlow.StartDay();
		Assert.Single(Game.CurrentShelterGameService.Parcels.IncomingParcels);
		Assert.True(shop.transform.Find("Lock").gameObject.activeSelf);
		Game.CurrentShelterGameService.DayFlow.StartDay();
		Assert.Empty(cart.SpawnedElements);
		Assert.False(shop.transform.Find("Lock").gameObject.activeSelf);
	}

	private static void Click<T>() where T : Component => KitchenObjectsTests.Click(Object.FindObjectOfType<T>().transform.position);

	[Fact]
	public void ClickingTheClockEndsTheDayAndTheNextDayStarts()
	{
		StartShelter();
		int day = PlayerStats.Me.DayNum, ended = 0;
		// Counting DayEnded shows that one clock click ends exactly one day and starts the next.
		Game.CurrentShelterGameService.DayFlow.DayEnded += () => ended++;
		Click<ShelterClock>();
		Assert.Equal((1, day + 1, true), (ended, PlayerStats.Me.DayNum, Game.CurrentShelterGameService.DayFlow.IsDayStarted));
	}

	/// <summary>
	/// Orders the first inventory entry with one More press, then closes the shop.
	/// </summary>
	private static void OrderTwoTomatoes()
	{
		GUIFastDelivery shop = OpenShop();
		List(shop, "Inventory").SpawnedElements[0].Button.onClick.Invoke();
		Press(shop, "QuantityPopup/More");
		Press(shop, "QuantityPopup/Ok");
		Press(shop, "Confirm");
		Press(shop, "ConfirmPopup/Yes");
		Press(shop, "Cancel");
	}

	[Fact]
	public void AContinuedShelterDayIsEndedByItsClockAndTheNextDayStarts()
	{
		StartShelter();
		SaveContinueTests.QuickSaveKey();
		SaveContinueTests.Continue();
		Click<ShelterClock>();
		// A continued shelter reaches day 2 after one clock click.
		Assert.Equal((GameState.Shelter, 2, true), (GameManager.Me.GameState, PlayerStats.Me.DayNum, Game.CurrentShelterGameService.DayFlow.IsDayStarted));
	}

	[Fact]
	public void ANewShelterGameStartsWithItsOwnRoundsAndNoParcelOnItsWay()
	{
		StartShelter();
		OrderTwoTomatoes();
		GameManager.Me.StartShelter("shelter", false, true);
		TestGame.RunUntil(() => GameManager.DuringGame);
		EngineLoop.Step(0.02f);
		Shelter.ShelterService shelter = Game.CurrentShelterGameService;
		// A new game resets rifle ammo to 10 and drops the parcel ordered in the previous one.
		Assert.Equal((10, 0), (shelter.WeaponManager.CurrentAvailableAmmo(Shelter.WeaponManager.WeaponType.Rifle), shelter.Parcels.IncomingParcels.Count));
	}

	[Fact]
	public void FromTheDefaultSavesCashAParcelOrderedAtTheRadioIsReceivedAtTheDoorOnceDelivered()
	{
		StartShelter();
		// The default save starts with 500 cash on day 1. The door offers nothing after one day,
		// offers the parcel after the second, and holds two 906 products once opened.
		Assert.Equal((500f, 1), (PlayerStats.Me.Cash, PlayerStats.Me.DayNum));
		OrderTwoTomatoes();
		InteractableDoorController door = Object.FindObjectOfType<InteractableDoorController>();
		Click<ShelterClock>();
		Assert.False(door.IsAnyInteraction);
		Click<ShelterClock>();
		Assert.IsType<DoorParcelInteraction>(door.CurrentAvailableInteraction);
		Click<InteractableDoorController>();
		Assert.False(door.IsAnyInteraction);
		Assert.Equal(new[] { 906, 906 }, door.GetComponentsInChildren<Product>().Select(product => product.id));
	}

	[Fact]
	public void RifleFromTheRackLoadedAtTheAmmoBoxUsesARoundAShotAndKillsTheMutantHit()
	{
		FlyingMutant mutant = StartShelter();
		// Taking the rifle from the rack and clicking the ammo box loads 5 rounds and leaves 5 in
		// reserve.
		Click<WeaponHolder>();
		Shelter.Rifle rifle = Assert.IsType<Shelter.Rifle>(Player.Me.ActiveMovable);
		Click<AmmoSpawner>();
		Assert.Equal((5, 5), (rifle.LoadedAmmo, Game.CurrentShelterGameService.WeaponManager.CurrentAvailableAmmo(Shelter.WeaponManager.WeaponType.Rifle)));
		EngineLoop.RunFrames(10, 0.1f);
		for (int shot = 0; shot < 2; shot++)
		{
			// Each shot puts the camera 5 units behind the mutant on z. The first turns 90° about
			// y and misses, the second faces +z and kills, and each shot spends a round.
			FpsCamera.Me.transform.position = mutant.transform.position + new Vector3(0f, 0f, -5f);
			FpsCamera.Me.transform.rotation = Quaternion.Euler(0f, shot == 0 ? 90f : 0f, 0f);
			InputState.SetMouseButton(0, true);
			EngineLoop.Step(0.02f);
			InputState.SetMouseButton(0, false);
			EngineLoop.Step(0.02f);
			Assert.Equal((shot == 0, 4 - shot), (mutant.IsAlive, rifle.LoadedAmmo));
		}
	}

	[Fact]
	public void SandboxShopSellsOnlyTheCustomList()
	{
		TestGame.Start();
		GameManager.Me.StartShelterSandbox("shelter");
		TestGame.RunUntil(() => GameManager.DuringGame);
		GUIFastDelivery shop = OpenShop();
		// The sandbox lists only the custom item and hides the category tabs.
		Assert.Equal(new[] { "containers_2" }, Names(List(shop, "Inventory")));
		Assert.False(shop.transform.Find("Tabs").gameObject.activeSelf);
		Press(shop, "Cancel");
	}

	/// <summary>
	/// Puts the camera one unit above the point looking down, then runs two steps so the hover can
	/// update.
	/// </summary>
	private static void LookAt(Vector3 at)
	{
		FpsCamera.Me.transform.position = at + Vector3.up;
		FpsCamera.Me.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
		EngineLoop.Step(0.02f);
		EngineLoop.Step(0.02f);
	}

	[Fact]
	public void ProductHoverDescribesTheHoveredPartRedrawsHeatAndHidesUnlessAPipetteContextKeepsIt()
	{
		StartShelter();
		Product box = TestGame.Place<Product>("TomatoBox", new Vector3(3f, 0f, 1.5f));
		box.id = 906;
		LookAt(box.transform.position);
		ProductHover hover = GUIKitchen.Me.hoverWindow.GetComponentInChildren<ProductHover>();
		string Text(string path) => hover.transform.Find(path).GetComponent<TMP_Text>().text;
		// A product box shows weight 0g and radiation 3.
		Assert.Equal(new[] { "product_906", "0g", "3" }, new[] { Text("Name"), Text("Weight"), Text("Radiation") });
		SpawnPointThatSpawnsProductPart crate = new GameObject("Crate").AddComponent<SpawnPointThatSpawnsProductPart>();
		crate.transform.position = new Vector3(0f, 0f, 1.5f);
		crate.idToCreate = 906;
		EngineLoop.Step(0.02f);
		ProductPart tomato = (ProductPart)crate.spawn;
		tomato.stats.thermalGoodness.Areas[0].Points[GoodnesType.ThermalFrying] = 0.5f;
		// A spawned part with half frying goodness and a virtual 20 g part of 903 shows 120g,
		// radiation 5, one ingredient icon and a green bar at 0.5.
		tomato.virtualProductPartStats.Add(new ProductPartStats { productID = 903, quantity = 20f });
		LookAt(tomato.transform.position);
		Assert.True(hover.IsShown);
		Assert.Same(tomato, Game.KitchenServices.KitchenInput.CurrentHovered);
		Assert.Equal(CustomCursor.PickUp, Object.FindObjectOfType<CustomCursorsController>().CurrentCursor);
		Assert.Equal(new[] { "product_906", "120g", "5" }, new[] { Text("Name"), Text("Weight"), Text("Radiation") });
		Assert.Equal(903, hover.GetComponentsInChildren<GUIProductIconNameQuantity>().Single().itemID);
		RectTransform green = hover.transform.Find("Temperature/Green").GetComponent<RectTransform>();
		RectTransform red = hover.transform.Find("Temperature/Red").GetComponent<RectTransform>();
		Assert.Equal(0.5f, green.anchorMax.x, 3);
		// Raising goodness to 1.5 fills the green bar and puts 0.5 into red after one step.
		tomato.stats.thermalGoodness.Areas[0].Points[GoodnesType.ThermalFrying] = 1.5f;
		EngineLoop.Step(0.02f);
		Assert.Equal(new[] { 1f, 0.5f }, new[] { green.anchorMax.x, red.anchorMax.x });
		Product peppers = TestGame.Place<Product>("PepperBox", new Vector3(3f, 0f, 3.5f));
		peppers.id = 908;
		// Looking away and then at another product redraws the name.
		LookAt(box.transform.position);
		LookAt(peppers.transform.position);
		Assert.Equal("product_908", Text("Name"));

		ContextRelation pipette = new ContextRelation();
		pipette.UpdateStrategies.Add(new PipetteContextStrategy());
		// While the pipette context is current, the hover stays shown even over empty space.
		// Clearing the context hides it after one step.
		ContextStrategyController.Me.CurrentContextRelation = pipette;
		LookAt(new Vector3(5f, 0f, 5f));
		Assert.True(hover.IsShown);
		ContextStrategyController.Me.CurrentContextRelation = null;
		EngineLoop.Step(0.02f);
		Assert.False(hover.IsShown);
	}
}
