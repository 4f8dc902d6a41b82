/*
 * Drives the pizza phone menus through their UI: recipe details, ingredient filters, the perks
 * app, and the end-of-day custom menu. Each test first calls StartPizza, which starts a kitchen
 * through PizzaOrdersTests.StartPizza and then fills the static phone field, so it has to run
 * before anything that reads phone. The helpers find widgets by transform path under a root
 * component, read their text, invoke their buttons, or collect a panel's active rows as "name
 * amount" strings. Frames are pumped with EngineLoop.RunFrames or TestGame.RunUntil so that
 * frame-driven UI updates land before the assertions run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Baking.GUI.PhoneUI;
using CS.GUI;
using I2.Loc;
using Pizza;
using Pizza.GUI;
using Pizza.GUI.PhoneUI;
using Rewired;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class PizzaMenuTests
{
	/// <summary>
	/// Shared by every test and reassigned by each StartPizza call, so it holds the previous test's
	/// phone until that call runs.
	/// </summary>
	private static PhoneController phone;

	private static PizzaService StartPizza(bool sandbox = false)
	{
		PizzaService pizza = PizzaOrdersTests.StartPizza(sandbox);
		phone = PhoneController.Me;
		return pizza;
	}

	/// <summary>
	/// Transform.Find returns null for a path that does not exist, so a missing path fails the test
	/// with a NullReferenceException instead of returning null.
	/// </summary>
	private static T Find<T>(Component root, string path) where T : Component => root.transform.Find(path).GetComponent<T>();

	/// <summary>
	/// Invokes the onClick listeners directly, so the press goes through even when the button is
	/// not interactable; tests check interactable separately.
	/// </summary>
	private static void Press(Component root, string path) => Find<Button>(root, path).onClick.Invoke();

	private static string Text(Component root, string path) => Find<AutoLocalizedTextMeshProUGUI>(root, path).text;

	/// <summary>
	/// Reads the panel's direct children in hierarchy order and keeps only the active ones. A row
	/// whose Amount text is empty still gets the joining space, which is why random-ingredient rows
	/// read as "dlc_pizza_random_cheese " with a trailing space.
	/// </summary>
	private static string[] Rows(PizzaRecipeDetailsView view, string panel) => view.transform.Find(panel).Cast<Transform>()
		.Where(row => row.gameObject.activeSelf).Select(row => Text(row, "Name") + " " + Text(row, "Amount")).ToArray();

	/// <summary>
	/// Opens the recipes app before preparing the details view, so the view is shown inside that
	/// app and its CurrentView and Exit navigation can be checked.
	/// </summary>
	private static PizzaRecipeDetailsView Details(int template)
	{
		PizzaRecipeDetailsView view = phone.GetView<PizzaRecipeDetailsView>();
		phone.GetApp<PizzaRecipesApp>().Show();
		// The template is loaded before Show, so the view is drawn with that template's rows.
		view.PrepareViewData(Game.Configurations.Pizza.Orders.GetTemplate(template));
		view.Show(true);
		// Two 0.02 s frames let deferred UI work, such as gamepad selection, run before the caller
		// asserts.
		EngineLoop.RunFrames(2, 0.02f);
		return view;
	}

	/// <summary>
	/// Outside sandbox the Order panel stays hidden and dough and sauce appear as fixed rows rather
	/// than dropdowns; template 1 lists a 40 g cheese row and a 40 g Tomato row at the default
	/// size.
	/// </summary>
	[Fact]
	public void RecipeDetailsShowFixedRowsAndToppingsScaledToTheSizeOutsideSandbox()
	{
		StartPizza();
		PizzaRecipeDetailsView view = Details(1);
		Assert.Same(view, view.App.CurrentView);
		Assert.False(view.transform.Find("Order").gameObject.activeSelf);
		Assert.Equal("pizza_dough_classic", Text(view, "Dough/Name"));
		Assert.Equal("pizza_sauce_tomato", Text(view, "Sauce/Name"));
		Assert.False(view.transform.Find("Doughs").gameObject.activeSelf);
		Assert.Equal(new[] { "product_7002 40g" }, Rows(view, "Cheese"));
		Assert.Equal(new[] { "Tomato 40g" }, Rows(view, "Other"));

		// Preparing a second template on the already-open view rebuilds its rows at once, with no
		// extra frames needed before the assertions.
		view.PrepareViewData(Game.Configurations.Pizza.Orders.GetTemplate(2));
		Assert.Equal("dlc_pizza_random_dough", Text(view, "Dough/Name"));
		// A random dough has no fixed recipe, so its Recipe child is hidden.
		Assert.False(view.transform.Find("Dough/Recipe").gameObject.activeSelf);
		Assert.Equal(new[] { "dlc_pizza_random_cheese " }, Rows(view, "Cheese"));
		Assert.Equal(new[] { "dlc_pizza_random_vegetables " }, Rows(view, "Other"));
		// Exit returns the app to the recipes list.
		Press(view, "Exit");
		Assert.IsType<PizzaRecipesView>(view.App.CurrentView);
	}

	[Fact]
	public void InSandboxDropdownsOfferAnyRecipeAndTheSizeControlsAndPlaceOrderStartTheChosenOrder()
	{
		PizzaService pizza = StartPizza(sandbox: true);
		// Connecting a pad and tapping Cross before the view opens puts a gamepad in use; under it
		// the test expects Dough to take the selection and the Dough, Sauce and first Cheese row
		// to be chained by down-navigation.
		Joystick pad = JoystickState.Connect("Sony DualShock 4", new Guid(Game.Configurations.Common.InputManager.DualShockJoystickGUID));
		JoystickState.SetButton(pad, "Cross", true);
		EngineLoop.RunFrames(2, 0.02f);
		JoystickState.SetButton(pad, "Cross", false);
		PizzaRecipeDetailsView view = Details(1);
		Assert.True(view.transform.Find("Order").gameObject.activeSelf);
		Assert.Equal(view.transform.Find("Dough").gameObject, EventSystem.current.currentSelectedGameObject);
		Assert.Same(Find<Selectable>(view, "Sauce"), Find<Selectable>(view, "Dough").navigation.selectOnDown);
		Assert.Same(Find<Selectable>(view, "Cheese/Ingredient(Clone)"), Find<Selectable>(view, "Sauce").navigation.selectOnDown);
		// The view opens at the smallest size, so Smaller starts disabled. Two Larger presses
		// reach Large, which is the top size since Larger then turns off, and Tomato scales from
		// 40g to 60g.
		Assert.False(Find<Button>(view, "Order/Smaller").interactable);
		Press(view, "Order/Larger");
		Press(view, "Order/Larger");
		Assert.Equal("pizza_size_Large", Text(view, "Order/Size"));
		Assert.Equal(new[] { "Tomato 60g" }, Rows(view, "Other"));
		Assert.False(Find<Button>(view, "Order/Larger").interactable);

		// Template 2 has a random dough, so in sandbox a Doughs dropdown replaces the fixed Dough
		// row. Its first option is the all-doughs entry, followed by each dough.
		view.PrepareViewData(Game.Configurations.Pizza.Orders.GetTemplate(2));
		TMP_Dropdown doughs = Find<TMP_Dropdown>(view, "Doughs");
		Assert.True(doughs.gameObject.activeSelf && !view.transform.Find("Dough").gameObject.activeSelf);
		Assert.Equal(new[] { "dlc_pizza_all_doughs", "pizza_dough_classic", "pizza_dough_wholegrain" }, doughs.options.Select(option => option.text));
		Assert.Same(Find<Selectable>(view, "Sauces"), doughs.navigation.selectOnDown);
		Assert.False(view.transform.Find("DoughsRecipe").gameObject.activeSelf);
		// Picking option 2, "pizza_dough_wholegrain", reveals that dough's recipe panel.
		doughs.value = 2;
		Assert.True(view.transform.Find("DoughsRecipe").gameObject.activeSelf);
		// The placed order takes template id 2, dough recipe 5 from the dropdown pick, and the
		// Large size set earlier, so the size survives PrepareViewData. The template's
		// OverriddenDoughRecipe stays -1, which shows the pick is not written back into the
		// configuration.
		Press(view, "Order/Place");
		PizzaOrder order = pizza.OrdersManager.CurrentOrders.Last();
		Assert.Equal((2, 5, PizzaSize.Large), (order.OrderId, order.DoughRecipe, order.Size));
		Assert.Equal(-1, Game.Configurations.Pizza.Orders.GetTemplate(2).OverriddenDoughRecipe);
		// The template's random sauce resolves to recipe 4 or 6, so either one is accepted.
		Assert.Contains(order.SauceRecipe, new[] { 4, 6 });
		Assert.Equal((2, 7002), (order.Ingredients.Count, order.Ingredients[1]));
		// For template 3 the Sauce control's down link goes straight to the first Other row.
		view.PrepareViewData(Game.Configurations.Pizza.Orders.GetTemplate(3));
		Assert.Same(Find<Selectable>(view, "Other/Ingredient(Clone)"), Find<Selectable>(view, "Sauce").navigation.selectOnDown);
		// Disconnected so that later tests do not start with a gamepad in use.
		JoystickState.Disconnect(pad);
	}

	[Fact]
	public void FiltersListIngredientsSortedByNameSearchAndApplyTheirSlicedProducts()
	{
		StartPizza();
		phone.GetApp<PizzaRecipesApp>().Show();
		PizzaFiltersView view = phone.GetView<PizzaFiltersView>();
		List<PizzaFilters.PizzaFilter> applied = new List<PizzaFilters.PizzaFilter>();
		// Subscribed before Show and Apply so every OnFiltersSelected event is captured.
		view.Filters.OnFiltersSelected += applied.Add;
		view.Show(true);
		Transform vegetables = view.transform.Find("Vegetables");
		// The first child of the list is not an ingredient row, so it is skipped.
		string[] Names() => vegetables.Cast<Transform>().Skip(1).Where(row => row.gameObject.activeSelf).Select(row => Text(row, "Name")).ToArray();
		string[] Terms() => vegetables.Cast<Transform>().Skip(1).Select(row => row.GetComponent<IngredientFilterElement>().IngredientName.TextLocID).ToArray();
		Assert.Equal(new[] { "Aubergine", "Tomato" }, Names());
		Assert.Equal(new[] { "product_7001" }, view.transform.Find("Cheese").Cast<Transform>().Skip(1).Select(row => Text(row, "Name")));

		// Switching language reorders the rows by localized name; the two vegetables swap places
		// between Esperanto and English.
		LocalizationManager.CurrentLanguage = "Esperanto";
		Assert.Equal(new[] { "product_7000", "product_7003" }, Terms());
		LocalizationManager.CurrentLanguage = "English";
		Assert.Equal(new[] { "product_7003", "product_7000" }, Terms());

		// The search is case-insensitive: "TOM" keeps only Tomato. Clearing it brings the rows
		// back.
		Find<TMP_InputField>(view, "Search").text = "TOM";
		Assert.Equal(new[] { "Tomato" }, Names());
		Find<TMP_InputField>(view, "Search").text = "";
		// Every vegetable row is toggled on before Apply.
		vegetables.Cast<Transform>().Skip(1).ToList().ForEach(row => row.GetComponent<Toggle>().isOn = true);
		Press(view, "Apply");
		// Single also checks that exactly one filter event fired. The applied IDs are 7000 and
		// 7001, not the rows' own 7000 and 7003, so the filter carries the toggled ingredients'
		// sliced products.
		Assert.Equal(new[] { 7000, 7001 }, applied.Single().IngredientIDs.OrderBy(id => id));
		Assert.IsType<PizzaRecipesView>(view.App.CurrentView);

		// Back leaves the filters view for the recipes list, just as Apply does.
		view.Show(true);
		Press(view, "Back");
		Assert.IsType<PizzaRecipesView>(view.App.CurrentView);
	}

	[Fact]
	public void PerksAppListsOfferedPerksAndTogglesOnlyBoughtOnes()
	{
		StartPizza();
		List<BasicPerk> offered = PizzaSkillSystem.Me.GetAvailablePerks();
		// Only offered[1] is saved as bought and force-unlocked; offered[0] stays unbought.
		PizzaSkillSystem.Me.SaveBoughtPerkID(offered[1].ID);
		offered[1].ForceSetUnlock(true);
		MobileApp app = phone.GetApp<PerksApp>();
		app.Show();
		EngineLoop.RunFrames(2, 0.02f);
		List<PerkElement> rows = app.GetComponentsInChildren<PerkElement>().ToList();
		Assert.Equal(offered, rows.Select(row => row.AssignedPerk));
		Assert.All(rows, row => Assert.Equal(PizzaSkillSystem.Me.GetPerkSprite(row.AssignedPerk), Find<Image>(row, "Icon").sprite));
		// The bought row takes the selection, and every row shows the sprite the skill system
		// reports for its perk.
		Assert.Equal(rows[1].gameObject, EventSystem.current.currentSelectedGameObject);
		Assert.True(rows[1].selectToggle.isOn && rows[1].selectToggle.interactable && !Find<Image>(rows[1], "Lock").enabled);
		Assert.True(!rows[0].selectToggle.interactable && Find<Image>(rows[0], "Lock").enabled);

		// Switching a bought perk's toggle off locks that perk again.
		rows[1].selectToggle.isOn = false;
		Assert.False(offered[1].IsUnlock);
		// Switching an unbought perk's toggle on is refused: the perk stays locked and the toggle
		// returns to off.
		rows[0].selectToggle.isOn = true;
		Assert.False(offered[0].IsUnlock || rows[0].selectToggle.isOn);
	}

	[Fact]
	public void EndOfDayOpensTheCustomMenuOfAcceptableRecipesAndClosingStoresTheSelectionAsTheMenu()
	{
		PizzaService pizza = StartPizza();
		// Unlocks these four products and saves recipe 3 as the menu. The UI selection is cleared
		// so that the Selected list is rebuilt from the saved menu.
		PizzaProductsManager.Me.UnlockProducts(new List<int> { 7000, 7001, 7100, 7101 });
		pizza.CustomMenuService.MenuItemsManager.SetMenu(new List<int> { 3 });
		PizzaUI.Me.CustomMenu.SelectedRecipes.Clear();
		pizza.PizzaDayFlow.EndDay();
		// Ending the day opens the day summary, and Continue leads on to the custom menu.
		TestGame.RunUntil(() => PizzaSkillSystem.Me.transform.Find("DaySummary/Window").gameObject.activeSelf);
		PizzaSkillSystem.Me.transform.Find("DaySummary/Window/Continue").GetComponent<Button>().onClick.Invoke();
		GUIPizzaCustomMenu menu = PizzaUI.Me.CustomMenu;
		TestGame.RunUntil(() => menu.gameObject.activeSelf);
		// The participation prompt comes first; the menu appears only after Accept.
		Assert.True(menu.transform.Find("Participation").gameObject.activeSelf && !menu.transform.Find("Menu").gameObject.activeSelf);
		Press(menu, "Participation/Accept");
		EngineLoop.RunFrames(2, 0.02f);
		GUIPizzaCustomMenuRecipeButton[] Buttons(string list) => menu.transform.Find("Menu/" + list).GetComponentsInChildren<GUIPizzaCustomMenuRecipeButton>();
		string[] Names(string list) => Buttons(list).Select(button => Text(button, "Name")).ToArray();
		Assert.Equal(new[] { "Tomato pizza" }, Names("Selected"));
		Assert.Equal(new[] { "pizza_order_chef", "Vegetable pizza" }, Names("Available"));
		// The count reads selected over capacity, so "1/2" keeps Finalize disabled until a second
		// recipe is picked.
		Assert.Equal("1/2", Find<TextMeshProUGUI>(menu, "Menu/Count").text);
		Assert.False(Find<Button>(menu, "Menu/Finalize").interactable);
		int promoted = pizza.CustomMenuService.MenuItemsManager.PromotedProductID;
		Assert.Equal(Localization.Get("product_" + promoted), Find<TextMeshProUGUI>(menu, "Menu/Promoted").text);

		List<int> alternatives = Game.Configurations.Pizza.SlicedProducts.SlicedProducts.Find(p => p.ProductID == pizza.CustomMenuService.MenuItemsManager.PromotedProductID).SlicedProductData.Select(d => d.ProductID).ToList();
		// An available recipe shows its Promoted badge exactly when one of its ingredients is a
		// sliced product of the promoted product.
		Assert.All(Buttons("Available"), button => Assert.Equal(button.OrderTemplate.IngredientsIDs.Any(alternatives.Contains), button.transform.Find("Promoted").gameObject.activeSelf));
		Press(menu, "Menu/SortDescending");
		EngineLoop.RunFrames(2, 0.02f);
		Assert.Equal(new[] { "Vegetable pizza", "pizza_order_chef" }, Names("Available"));
		Find<TMP_InputField>(menu, "Menu/Search").text = "tomato";
		// The search hides rows without removing them, so only the active buttons are compared.
		Assert.Equal(new[] { "Vegetable pizza" }, Names("Available").Where((n, i) => Buttons("Available")[i].gameObject.activeSelf));
		Find<TMP_InputField>(menu, "Menu/Search").text = "";

		Press(menu, "Menu/ShowFilters");
		// The first cheese toggle in the filters panel is switched on; Apply closes the panel and
		// leaves only Vegetable pizza active. ClearFilters then shows both again.
		Filters(menu).transform.Find("Cheese").Cast<Transform>().Skip(1).First().GetComponent<Toggle>().isOn = true;
		Press(menu, "Filters/Apply");
		Assert.False(Filters(menu).IsOpen);
		Assert.Equal(new[] { "Vegetable pizza" }, Buttons("Available").Where(b => b.gameObject.activeSelf).Select(b => Text(b, "Name")));
		Press(menu, "Menu/ClearFilters");
		EngineLoop.RunFrames(2, 0.02f);
		Assert.Equal(2, Buttons("Available").Count(b => b.gameObject.activeSelf));

		// Adding the recipe with OrderID 1 fills the menu to "2/2" and enables Finalize.
		Buttons("Available").First(b => b.OrderTemplate.OrderID == 1).onClick.Invoke();
		Assert.Equal("2/2", Find<TextMeshProUGUI>(menu, "Menu/Count").text);
		Assert.True(Find<Button>(menu, "Menu/Finalize").interactable);
		// The leftover search text does not change what Finalize stores: the saved menu is recipes
		// 1 and 3, and picking is marked finished.
		Find<TMP_InputField>(menu, "Menu/Search").text = "zzz";
		Press(menu, "Menu/Finalize");
		Assert.Equal(new[] { 1, 3 }, pizza.CustomMenuService.MenuItemsManager.Menu.OrderBy(id => id));
		Assert.True(pizza.CustomMenuService.MenuItemsManager.IsPickingMenuFinished);

		// Cross is held on a pad until the menu closes. Ending a second day then brings the menu
		// back, and the test waits until it is fully visible.
		Joystick pad = JoystickState.Connect("Sony DualShock 4", new Guid(Game.Configurations.Common.InputManager.DualShockJoystickGUID));
		JoystickState.SetButton(pad, "Cross", true);
		TestGame.RunUntil(() => !menu.gameObject.activeSelf);
		JoystickState.SetButton(pad, "Cross", false);
		pizza.PizzaDayFlow.EndDay();
		TestGame.RunUntil(() => PizzaSkillSystem.Me.transform.Find("DaySummary/Window").gameObject.activeSelf);
		PizzaSkillSystem.Me.transform.Find("DaySummary/Window/Continue").GetComponent<Button>().onClick.Invoke();
		TestGame.RunUntil(() => menu.FullyVisible);
		JoystickState.Disconnect(pad);
	}

	/// <summary>
	/// Looks the filters panel up under the custom menu, so each call sees its current state.
	/// </summary>
	private static PizzaFilters Filters(GUIPizzaCustomMenu menu) => Find<PizzaFilters>(menu, "Filters");
}
