/*
 * Drives the pizza mode's phone through its UI the way a player would, then checks the game state
 * each action leaves behind. Start boots a pizza game and stores the phone singleton in a static
 * field. Every other helper reads that field, so Start runs first in each test. Input goes through
 * Key, which holds a key for a few frames and then waits, and through Press, which invokes the
 * onClick of a button found by transform path under the phone. Frames turns seconds into fixed
 * 1/60 s steps so animations and input polling can advance.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using Baking.GUI.PhoneUI;
using Pizza;
using Pizza.GUI.PhoneUI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PizzaPhoneTests
{
	/// <summary>
	/// Shared by every helper and set by Start, so it always refers to the phone of the most
	/// recently started game.
	/// </summary>
	private static PhoneController phone;

	private static PizzaService Start(bool sandbox)
	{
		PizzaService pizza = TestGame.Pizza(sandbox);
		phone = PhoneController.Me;
		// Waits until the phone shows only its top bar and no animation locks it, so the first
		// input in a test starts from a settled phone.
		TestGame.RunUntil(() => phone.State == PhoneController.PhoneState.OnlyTopBar && !phone.AnimationLocked);
		return pizza;
	}

	/// <summary>
	/// Rounds to whole frames at a fixed 1/60 s step. For example, 0.05 s gives 3 frames and 0.4 s
	/// gives 24.
	/// </summary>
	private static void Frames(float seconds) => EngineLoop.RunFrames(Mathf.RoundToInt(seconds * 60f), 1f / 60f);

	/// <summary>
	/// Holds the key for 3 frames so it is read as down, releases it, then runs 24 more frames so
	/// the phone's transition can play out before the next step.
	/// </summary>
	private static void Key(KeyCode key)
	{
		InputState.SetKey(key, true);
		Frames(0.05f);
		InputState.SetKey(key, false);
		Frames(0.4f);
	}

	/// <summary>
	/// Paths are relative to the phone's transform. Find returns null for a wrong path, so a typo
	/// surfaces as a NullReferenceException rather than as a failed assertion.
	/// </summary>
	private static void Press(string path) => phone.transform.Find(path).GetComponent<Button>().onClick.Invoke();

	private static string Text(Component root, string path) => root.transform.Find(path).GetComponent<AutoLocalizedTextMeshProUGUI>().text;

	/// <summary>
	/// Opens the phone with its key, unless open, and the app through its launcher button.
	/// </summary>
	private static MobileApp OpenApp<T>() where T : MobileApp
	{
		// V toggles the phone: pressing it from full view drops back to the top bar, as the first
		// test shows. So it is pressed only when the phone is not already fully open.
		if (phone.State != PhoneController.PhoneState.FullView)
			Key(KeyCode.V);
		// Single throws if the phone holds no app of type T, or more than one.
		phone.Apps.OfType<T>().Single().AppButton.button.onClick.Invoke();
		Frames(0.05f);
		return phone.CurrentApp;
	}

	/// <summary>
	/// Reads the localized Name text of each row in the recipe list, in row order.
	/// </summary>
	private static string[] Recipes() => phone.GetComponentInChildren<PizzaRecipesView>().Rows.Select(row => Text(row, "Name")).ToArray();

	[Fact]
	public void RecipesAppListsKnownRecipesOpensDetailsWhosePlaceStartsTheOrderWithTheChosenDoughAndSaucePinsADoughAndFilters()
	{
		PizzaService pizza = Start(sandbox: true);
		MobileApp app = OpenApp<PizzaRecipesApp>();
		Assert.IsType<PizzaRecipesView>(app.CurrentView);
		// The sandbox lists these three recipe names in this order.
		Assert.Equal(new[] { "pizza_order_chef", "pizza_order_tomato", "pizza_order_vegetable" }, Recipes());
		// Row 0's Action button opens the details view of the first listed recipe.
		phone.GetComponentInChildren<PizzaRecipesView>().Rows[0].transform.Find("Action").GetComponent<Button>().onClick.Invoke();
		Assert.IsType<PizzaRecipeDetailsView>(app.CurrentView);
		Press("Apps/Recipes/Recipe/DoughsShow");
		// Setting the dropdown value in code selects its third entry. DoughsRecipe then opens that
		// dough's own recipe.
		phone.transform.Find("Apps/Recipes/Recipe/Doughs").GetComponent<TMPro.TMP_Dropdown>().value = 2;
		Press("Apps/Recipes/Recipe/DoughsRecipe");
		Assert.Equal("pizza_dough_wholegrain", Text(app.CurrentView, "Name"));
		// Space pins the recipe on screen, which is the dough with ID 5.
		Key(KeyCode.Space);
		Assert.Equal(5, (phone.PinnedElement as PizzaRecipeBase)?.ID);
		Key(KeyCode.V);
		// Closing the phone with V keeps the pin, as the app Animator's Pinned flag shows.
		Assert.True(phone.State == PhoneController.PhoneState.OnlyTopBar && app.GetComponent<Animator>().GetBool("Pinned"));
		Assert.Same(phone.PinnedElement, (app.CurrentView as RecipeDetailsView)?.Recipe);
		// Back returns to the order recipe, where the third sauce entry is picked before Place.
		Press("Apps/Recipes/Details/Back");
		Press("Apps/Recipes/Recipe/SaucesShow");
		phone.transform.Find("Apps/Recipes/Recipe/Sauces").GetComponent<TMPro.TMP_Dropdown>().value = 2;
		Press("Apps/Recipes/Recipe/Order/Place");
		PizzaOrder order = pizza.OrdersManager.CurrentOrders.Single();
		// The placed order carries order id 2, dough 5 and sauce 6, matching the dropdown choices.
		Assert.Equal((2, 5, 6), (order.OrderId, order.DoughRecipe, order.SauceRecipe));

		Press("Apps/Recipes/Recipe/Exit");
		Press("Apps/Recipes/List/Filter");
		Assert.IsType<PizzaFiltersView>(app.CurrentView);
		// Switching on every toggle under Cheese narrows the list to a single recipe.
		phone.transform.Find("Apps/Recipes/Filters/Cheese").GetComponentsInChildren<Toggle>().ToList().ForEach(toggle => toggle.isOn = true);
		Press("Apps/Recipes/Filters/Apply");
		Assert.IsType<PizzaRecipesView>(app.CurrentView);
		Assert.Equal(new[] { "pizza_order_vegetable" }, Recipes());
	}

	[Fact]
	public void SizeStepsThroughMediumBothWaysAndTheOrderTakesIt()
	{
		PizzaService pizza = Start(sandbox: true);
		OpenApp<PizzaRecipesApp>();
		phone.GetComponentInChildren<PizzaRecipesView>().Rows[0].transform.Find("Action").GetComponent<Button>().onClick.Invoke();
		Button Size(string name) => phone.transform.Find("Apps/Recipes/Recipe/Order/" + name).GetComponent<Button>();
		// Two Larger presses reach the top size, where Larger turns off. One Smaller press returns
		// to the middle, where both buttons stay on, and the order is placed at Medium.
		Size("Larger").onClick.Invoke();
		Size("Larger").onClick.Invoke();
		Assert.True(Size("Smaller").interactable && !Size("Larger").interactable);
		Size("Smaller").onClick.Invoke();
		Assert.True(Size("Smaller").interactable && Size("Larger").interactable);
		Press("Apps/Recipes/Recipe/Order/Place");
		Assert.Equal(PizzaSize.Medium, pizza.OrdersManager.CurrentOrders.Single().Size);
	}

	[Fact]
	public void CareerStartsKnowingTheClassicDoughAndTomatoSauce()
	{
		PizzaService pizza = Start(sandbox: false);
		// A career, unlike the sandbox, starts with only recipe IDs 3 and 4 unlocked.
		Assert.Equal(new[] { 3, 4 }, pizza.RecipesManager.UnlockedRecipes.Select(recipe => recipe.ID));
	}

	[Fact]
	public void PlacedOrdersAreAnnouncedOnTheOrdersAppUntilItIsOpened()
	{
		Start(sandbox: true);
		OpenApp<PizzaRecipesApp>();
		phone.GetComponentInChildren<PizzaRecipesView>().Rows[0].transform.Find("Action").GetComponent<Button>().onClick.Invoke();
		// Two orders are placed, yet the Orders app counts one notification. Opening the app
		// through its launcher clears that count.
		Press("Apps/Recipes/Recipe/Order/Place");
		Press("Apps/Recipes/Recipe/Order/Place");
		MobileApp orders = phone.GetApp<OrdersApp>();
		Assert.Equal(1, orders.GetNotificationsInApp());
		Key(KeyCode.Escape);
		orders.AppButton.button.onClick.Invoke();
		Assert.Equal(0, orders.GetNotificationsInApp());
	}

	/// <summary>
	/// Gives out a raw pizza for an order as the checkout would (issue 28 joins the checkout).
	/// </summary>
	private static void GiveOut(PizzaService pizza)
	{
		// Builds a raw pizza from a generated dough and hands it to the summary manager with an
		// order of id 3 and sauce 4, the same call a checkout makes.
		PizzaGenerator generator = new PizzaGenerator(Game.Configurations.Pizza.PizzaGenerator);
		pizza.OrdersSummaryManager.CollectOrderSummary(generator.GenerateRawPizza(generator.GenerateDough(3, 1)), new PizzaOrder { OrderId = 3, SauceRecipe = 4 });
	}

	[Fact]
	public void OrdersGivenOutCompleteQuestsWhosePerkRewardsUnlockInThePerksAppAndRerollQuests()
	{
		PizzaService pizza = Start(sandbox: false);
		// Four give-outs complete quests 0 and 4 and bring prestige to 15.
		for (int i = 0; i < 4; i++)
			GiveOut(pizza);
		Assert.Equal(new[] { 0, 4 }, pizza.QuestsManager.CompletedQuests.Select(quest => quest.Id).OrderBy(id => id));
		Assert.Equal(15, pizza.PlayerStats.Prestige);
		MobileApp perks = OpenApp<PerksApp>();
		List<PerkElement> rows = perks.GetComponentsInChildren<PerkElement>().ToList();
		Assert.Equal("Order reroll", Text(rows[6], "Name"));
		Assert.Equal("Every ordered topping scores gold", Text(rows[4], "Description"));
		// Of the eight perk rows, only the last can be selected at this point.
		Assert.Equal(new[] { false, false, false, false, false, false, false, true }, rows.Select(row => row.selectToggle.interactable));
		// Selecting it gives the reroll perk. The Quality reroll button then spends one use,
		// leaving one use and making quest 3 the active Quality quest.
		rows[7].selectToggle.isOn = true;
		Key(KeyCode.Escape);
		OpenApp<PizzaQuestsApp>();
		Press("Apps/Quests/Overview/Categories/Quality/Reroll");
		Assert.Equal(3, pizza.QuestsManager.GetActiveQuest(PizzaQuestCategory.Quality).Id);
		Assert.True(SkillSystem.TryGetPerkStatic(out RerollQuestPizzaPerk perk) && perk.UsageLeft == 1);

		// Two more give-outs complete quest 1, after which perk 107 counts as bought.
		GiveOut(pizza);
		GiveOut(pizza);
		Assert.Contains(pizza.QuestsManager.CompletedQuests, quest => quest.Id == 1);
		Assert.True(PizzaSkillSystem.Me.IsPerkBought(107));
	}

	[Fact]
	public void OrderRerollButtonPutsANewOrderInThePlaceOfTheShownOne()
	{
		PizzaService pizza = Start(sandbox: true);
		OpenApp<PizzaRecipesApp>();
		phone.GetComponentInChildren<PizzaRecipesView>().Rows[0].transform.Find("Action").GetComponent<Button>().onClick.Invoke();
		Press("Apps/Recipes/Recipe/Order/Place");
		PizzaOrder placed = pizza.OrdersManager.CurrentOrders.Single();
		Key(KeyCode.Escape);
		OpenApp<OrdersApp>();
		// Opens the details of the only active order. Reroll puts a new order object in its place,
		// and the details view then shows that new order.
		phone.GetComponentInChildren<ActiveOrdersPanel>().Rows[0].transform.Find("Action").GetComponent<Button>().onClick.Invoke();
		Press("Apps/Orders/Details/Reroll");
		Assert.NotSame(placed, pizza.OrdersManager.CurrentOrders.Single());
		Assert.Same(pizza.OrdersManager.CurrentOrders.Single(), phone.GetView<OrderDetailsView>().Order);
	}

	[Fact]
	public void SandboxPhoneWithAPadPutsAwayTheAppsItLeavesOutAndLogsNoErrors()
	{
		// Console.Error is captured so any error the game writes fails the last assertion. The
		// finally block restores it even when an assertion throws.
		TextWriter stderr = Console.Error;
		StringWriter errors = new StringWriter();
		Console.SetError(errors);
		try
		{
			Start(sandbox: true);
			// Connects a pad under the GUID configured for it, taps Cross for 6 frames, and checks
			// that the game has switched to joystick control.
			Rewired.Joystick pad = Rewired.JoystickState.Connect("Sony DualShock 4", new Guid(Game.Configurations.Common.InputManager.DualShockJoystickGUID));
			Rewired.JoystickState.SetButton(pad, "Cross", true);
			Frames(0.1f);
			Rewired.JoystickState.SetButton(pad, "Cross", false);
			Frames(0.5f);
			Assert.True(Game.Input.JoystickControl);
			Rewired.JoystickState.Disconnect(pad);
		}
		finally
		{
			Console.SetError(stderr);
		}
		// After the pad session, the Quests app's object is left inactive.
		Assert.False(phone.transform.Find("Apps/Quests").gameObject.activeSelf);
		Assert.Equal("", errors.ToString());
	}
}
