/*
 * Makes pizzas in a started kitchen through clicks and keys alone. StockTray fills the decoration
 * stand's tray from a crate, and MakeAndGiveOutPizza takes flour and water from crates through
 * mixing, rolling, saucing, topping, baking and checkout. StockTray has to run first, since the
 * toppings come from that tray. The tests check order closing, day phases, scores, quest progress
 * and the phone's order archive, and two short ones check a tomato-only mix and single-ingredient
 * scoring.
 */
using System.Linq;
using Baking.GUI.PhoneUI;
using Pizza;
using Pizza.GUI;
using Pizza.GUI.PhoneUI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PizzaMakingTests
{
	private static GameObject Kitchen(string path) => PizzaSkillSystem.Me.transform.Find(path).gameObject;

	/// <summary>
	/// Clicks at the object's position shifted by dx and dz on the ground plane.
	/// </summary>
	private static void Click(string path, float dx = 0f, float dz = 0f) => KitchenObjectsTests.Click(Kitchen(path).transform.position + new Vector3(dx, 0f, dz));

	private static void Key(KeyCode key)
	{
		// Holds the key for three frames at 60 per second, then gives 24 more frames for what it
		// starts to finish.
		InputState.SetKey(key, true);
		EngineLoop.RunFrames(3, 1f / 60f);
		InputState.SetKey(key, false);
		EngineLoop.RunFrames(24, 1f / 60f);
	}

	private const string Tray = "DecorationStand/BemarsFrame/Drawer/Slot0/Bemar";

	/// <summary>
	/// At the stand takes the tray out of the drawer, puts it on a counter, fills it with parts from
	/// the crate, and stands it back in the drawer, which it pulls out and pushes into the stand.
	/// </summary>
	internal static void StockTray(Stack crate, int parts)
	{
		BemarBase tray = Kitchen(Tray).GetComponent<BemarBase>();
		// A thin counter near the stand gives the tray a place to be filled.
		SpawnPoint counter = TestGame.Place<SpawnPoint>("Counter", new Vector3(3f, 0f, 6f));
		counter.GetComponent<BoxCollider>().size = new Vector3(1f, 0.01f, 1f);
		Click("DecorationStand");
		KitchenObjectsTests.Click(tray.transform.position);
		// Space picks up the tray taken out of the drawer.
		Key(KeyCode.Space);
		Assert.Same(tray, Player.Me.ActiveMovable);
		Click("DecorationStand");
		KitchenObjectsTests.Click(counter.transform.position);
		// Each part is taken from the crate and clicked onto the tray, with two short frames
		// between.
		for (int part = 0; part < parts; part++)
		{
			CareerTests.Take(crate);
			KitchenObjectsTests.Click(tray.transform.position);
			EngineLoop.RunFrames(2, 0.02f);
		}
		KitchenObjectsTests.Click(tray.transform.position);
		Assert.Same(tray, Player.Me.ActiveMovable);
		// V on the frame pulls the drawer out, the tray goes into its first slot, and V again
		// pushes it in, leaving it locked in the stand.
		Click("DecorationStand/BemarsFrame");
		Key(KeyCode.V);
		Click("DecorationStand/BemarsFrame/Drawer/Slot0");
		Click("DecorationStand/BemarsFrame");
		Key(KeyCode.V);
		Assert.True(tray.IsInDecorationStand && Kitchen("DecorationStand/BemarsFrame/Drawer").GetComponent<BemarsDrawer>().IsLockedInStand);
	}

	/// <summary>
	/// Mixes flour and water into a dough, rolls it out, sauces it, puts a topping from the tray in
	/// the decoration stand on each quarter, bakes it in the fired oven and gives it out at the
	/// checkout for the first open order.
	/// </summary>
	private static OrderSummaryData MakeAndGiveOutPizza(Stack flour, Stack water)
	{
		CareerTests.Take(flour);
		Click("DoughMixer");
		CareerTests.Take(water);
		Click("DoughMixer");
		Click("DoughMixer");
		Click("DoughMixer/DoughSpot");
		Assert.Equal("Classic", ((PizzaDough)Player.Me.ActiveMovable).PizzaDoughStats.DoughType);
		Click("DecorationStand/PizzaSpot");
		Click("DecorationStand/RollingPin");
		Click("DecorationStand/PizzaSpot");
		Click("SauceMachine");
		Click("DecorationStand/PizzaSpot");

		Click("DecorationStand");
		Assert.IsType<Pizza.Decoration.PizzaDecorationStand>(Stand.LockedStand);
		Click(Tray);
		// One topping click on each quarter, 0.2 from the centre on both axes.
		foreach ((float dx, float dz) in new[] { (0.2f, 0.2f), (-0.2f, 0.2f), (0.2f, -0.2f), (-0.2f, -0.2f) })
			Click("DecorationStand/PizzaSpot", dx, dz);
		Click("DecorationStand");
		Click("DecorationStand/PizzaSpot");
		PizzaBase pizza = (PizzaBase)Player.Me.ActiveMovable;
		Assert.Equal(4, pizza.PizzaIngredientsComponent.AttachedProducts.Count(product => product.ProductID == 7000));

		// Two combustor clicks fire the oven; 15 seconds in it give a bake level between 0.7 and
		// 0.8.
		Click("Oven/Combustor");
		Click("Oven/Combustor");
		Click("Oven/Stand");
		EngineLoop.RunFrames(15, 1f);
		Click("Oven/Stand");
		Assert.InRange(pizza.BakeLevel, 0.7f, 0.8f);
		Click("Checkout");
		Kitchen("PizzaUI/Checkout").GetComponent<PizzaCheckoutWindow>().Rows[0].onClick.Invoke();
		EngineLoop.Step(0.02f);
		// The given-out pizza is destroyed, which Unity's equality reports as null, and the
		// checkout window closes.
		Assert.True(pizza == null && !Kitchen("PizzaUI/Checkout").activeSelf);
		// The new summary is the last entry in the history.
		return Game.CurrentPizzaGameService.OrdersSummaryManager.GetHistory().Last();
	}

	[Fact]
	public void PizzasMadeFromDoughToCheckoutCloseTheirOrdersAndTheDayLeavesOvertime()
	{
		PizzaService service = PizzaOrdersTests.StartPizza();
		PhoneController phone = PhoneController.Me;
		EngineLoop.Step(0.02f);
		Click("Bell");
		Click("Bell");
		Assert.Equal(2, service.OrdersManager.CurrentOrders.Count);

		Stack flour = CareerTests.Crate(7100, new Vector3(-6f, 0f, 6f)), water = CareerTests.Crate(7101, new Vector3(-3f, 0f, 6f)), tomatoes = CareerTests.Crate(7000, new Vector3(0f, 0f, 6f));
		StockTray(tomatoes, 3);

		OrderSummaryData first = MakeAndGiveOutPizza(flour, water);
		Assert.Single(service.OrdersManager.CurrentOrders);
		// Steps at most 400 seconds until pizza time ends; with one order still open, the day then
		// stays in overtime.
		for (int second = 0; second < 400 && service.PizzaDayFlow.Phase == PizzaDayPhase.PizzaTime; second++)
			EngineLoop.Step(1f);
		EngineLoop.Step(1f);
		Assert.Equal(PizzaDayPhase.PizzaOverTime, service.PizzaDayFlow.Phase);
		Click("Bell");

		OrderSummaryData last = MakeAndGiveOutPizza(flour, water);
		EngineLoop.Step(1f);
		// Giving out the last order moves the day to free time.
		Assert.Equal(PizzaDayPhase.FreeTime, service.PizzaDayFlow.Phase);
		Assert.Empty(service.OrdersManager.CurrentOrders);
		// Both pizzas score gold on the sauce cell and count twice toward the active base quest.
		Assert.All(new[] { first, last }, summary => Assert.Equal(OrderSummaryData.ScoreType.Gold, summary.Score.Single(cell => cell.SourceType == OrderSummaryData.ScoreSourceType.Sauce).Score));
		Assert.Equal(2, service.OrdersSummaryManager.GetHistory().Count);
		Assert.Equal(2, service.QuestsManager.GetProgress(service.QuestsManager.GetActiveQuest(PizzaQuestCategory.Base)));

		Key(KeyCode.V);
		phone.Apps.OfType<OrdersApp>().Single().AppButton.button.onClick.Invoke();
		phone.transform.Find("Apps/Orders/List/Tabs/Archived").GetComponent<Button>().onClick.Invoke();
		// Opens the second archived order, whose summary shows three stars.
		phone.GetComponentInChildren<ArchivedOrdersPanel>().Elements[1].GetComponent<Button>().onClick.Invoke();
		Assert.IsType<ArchivedOrderSummaryView>(phone.CurrentApp.CurrentView);
		Assert.Equal(3, phone.transform.Find("Apps/Orders/Summary/Results/Stars").GetComponent<PizzaScoreUI>().Stars);
	}

	[Fact]
	public void ATomatoOnlyMixMakesNoDoughAndThrowsNothing()
	{
		PizzaOrdersTests.StartPizza();
		System.IO.TextWriter stderr = System.Console.Error;
		System.IO.StringWriter errors = new System.IO.StringWriter();
		// Error output is buffered while a tomato alone goes into the mixer, and it must stay
		// empty.
		System.Console.SetError(errors);
		CareerTests.Take(CareerTests.Crate(7000, new Vector3(0f, 0f, 6f)));
		Click("DoughMixer");
		Click("DoughMixer");
		System.Console.SetError(stderr);
		// No dough appears on the mixer's spot.
		Assert.False(Kitchen("DoughMixer/DoughSpot").GetComponent<SpawnPoint>().IsBusy);
		Assert.Equal("", errors.ToString());
	}

	[Fact]
	public void AnIngredientPassingNoCheckCostsALevelAndAnOrderOfCheeseAloneScoresGold()
	{
		PizzaService service = PizzaOrdersTests.StartPizza();
		PizzaBase lone = PizzaOrdersTests.Pizza(), cheese = PizzaOrdersTests.Pizza(7002);
		// lone keeps only its first attached product; cheese loses every 7000 one.
		lone.PizzaIngredientsComponent.AttachedProducts.RemoveRange(1, 3);
		cheese.PizzaIngredientsComponent.AttachedProducts.RemoveAll(product => product.ProductID == 7000);
		// Scores an order of two of one id with sauce 4 and returns its score cell at index 1.
		OrderSummaryData.ScoreType Score(PizzaBase pizza, int id) => service.OrdersSummaryManager.CollectOrderSummary(pizza, new PizzaOrder { Ingredients = { id, id }, SauceRecipe = 4 }).Score[1].Score;
		Assert.Equal(OrderSummaryData.ScoreType.None, Score(lone, 7000));
		Assert.Equal(OrderSummaryData.ScoreType.Gold, Score(cheese, 7002));
	}
}
