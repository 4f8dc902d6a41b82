/*
 * Drives kitchen and menu windows through their buttons and the input simulation. It covers the
 * slicing window opened by a knife, the timer window, the leaderboards results window reached by
 * serving a dish directly or through a checkout, and the game-mode buy buttons with their
 * analytics events. Buttons are found by path below each window and pressed by invoking onClick,
 * so no pointer events are needed. The last case uses reflection to swap the platform's in-app
 * purchases object for a subclass that reports one content as bought.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BC.GamingPlatforms;
using BCS.Analytics;
using CS.GUI;
using DarkTonic.MasterAudio;
using Recipes;
using Rewired;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class KitchenWindowsTests
{
	/// <summary>
	/// Find returns null for a path that does not exist, so a wrong path fails here with a null
	/// reference.
	/// </summary>
	private static void Press(Component window, string button)
	{
		window.transform.Find(button).GetComponent<Button>().onClick.Invoke();
	}

	[Fact]
	public void KnifeOpensSlicingWindowThatKeepsOneChoiceAndGoClosesIt()
	{
		TestGame.Career();
		KnifeBetter knife = TestGame.Place<KnifeBetter>("Knife", new Vector3(0f, 0f, 1.5f));
		KitchenObjectsTests.Click(knife.transform.position);
		GUISlicingWindow window = UnityEngine.Object.FindObjectOfType<GUISlicingWindow>();
		Assert.True(window.gameObject.activeSelf);
		// goSemaphore starts at 0 when the window opens.
		Assert.Equal(0, window.goSemaphore);
		Animator[] choices = window.GetComponentsInChildren<Animator>();

		// Choosing one option sets Chosen on it and Unchosen on the other two.
		Press(window, "Controls/Choices/Stripe");
		Assert.Equal(new[] { false, true, false }, choices.Select(choice => choice.GetBool("Chosen")));
		Assert.Equal(new[] { true, false, true }, choices.Select(choice => choice.GetBool("Unchosen")));
		choices[2].GetComponent<Button>().interactable = false;
		// Cube is the first animator. Pressing it marks only that one chosen and selects it in the
		// event system, while the non-interactable third stays unchosen.
		Press(window, "Controls/Choices/Cube");
		Assert.Equal(new[] { true, false, false }, choices.Select(choice => choice.GetBool("Chosen")));
		Assert.Same(choices[0].gameObject, EventSystem.current.currentSelectedGameObject);

		// Return on the selected choice plays the UI click sound.
		InputState.SetKey(KeyCode.Return, true);
		EngineLoop.Step(0.02f);
		InputState.SetKey(KeyCode.Return, false);
		Assert.True(MasterAudio.IsSoundGroupPlaying("UIClick"));

		// Go closes the window and leaves goSemaphore at 2. Opening the window again through the
		// knife resets it to 0.
		Press(window, "Controls/Go");
		Assert.False(window.gameObject.activeSelf);
		Assert.Equal(2, window.goSemaphore);
		KitchenObjectsTests.Click(knife.transform.position);
		Assert.Equal(0, window.goSemaphore);
	}

	[Fact]
	public void TimerWindowShowsAndChangesTheTimerAndHideUnsubscribes()
	{
		TestGame.Career();
		KitchenTimer timer = TestGame.Place<KitchenTimer>("Timer", new Vector3(0f, 0f, 1.5f));
		KitchenObjectsTests.Click(timer.transform.position);
		GUITimer window = UnityEngine.Object.FindObjectOfType<GUITimer>();
		// After these presses (two minutes up, one down and five seconds up) the display is
		// expected to read 01:05, with the opening subtraction leaving no trace.
		Press(window, "Arrows/SubtractSeconds");
		Press(window, "Arrows/AddMinutes");
		Press(window, "Arrows/AddMinutes");
		for (int i = 0; i < 5; i++)
			Press(window, "Arrows/AddSeconds");
		Press(window, "Arrows/SubtractMinutes");
		EngineLoop.Step(0.02f);
		Assert.Equal("01", window.transform.Find("Minutes").GetComponent<TextMeshProUGUI>().text);
		Assert.Equal("05", window.transform.Find("Seconds").GetComponent<TextMeshProUGUI>().text);

		// A joystick button switches to joystick control, which hides the arrow buttons. After
		// closing, a keyboard key switches back, but the arrows on the closed window stay
		// inactive.
		Joystick pad = JoystickState.Connect("Sony DualShock 4", new Guid(Game.Configurations.Common.InputManager.DualShockJoystickGUID));
		JoystickState.SetButton(pad, "Square", true);
		EngineLoop.RunFrames(2, 0.02f);
		GameObject arrows = window.transform.Find("Arrows").gameObject;
		Assert.False(arrows.activeSelf);
		Press(window, "Close");
		Assert.False(window.gameObject.activeSelf);
		InputState.SetKey(KeyCode.W, true);
		EngineLoop.Step(0.02f);
		Assert.False(Game.Input.JoystickControl);
		Assert.False(arrows.activeSelf);
	}

	[Fact]
	public void ServedLeaderboardsDishOpensResultsWithRankedProductsPerTab()
	{
		TestGame.Start();
		Recipe recipe = Game.Configurations.Common.Recipes.AllRecipes.Single(r => r.ID == 1);
		GameManager.Me.StartLeaderboards("classic", recipe);
		TestGame.RunUntil(() => LeaderboardsUI.Me != null && LeaderboardsUI.Me.IsInitialized);
		// Ten frames of 0.25 s produce the 0:02.50 expected in the Time field, whatever
		// currentTime is set to below.
		EngineLoop.RunFrames(10, 0.25f);
		recipe.currentTime = 50f;
		RecipeScoreData served = RecipesManager.Me.ServeRecipe(recipe, RecipesTests.Plate((908, 150f, true), (907, 60f, false)));
		GUILeaderboardsSummary window = UnityEngine.Object.FindObjectOfType<GUILeaderboardsSummary>();
		Func<string, string> text = path => window.transform.Find(path).GetComponent<TextMeshProUGUI>().text;

		Assert.Equal("recipe_1", window.GetComponentInChildren<AutoLocalizedText>().text);
		Assert.Equal(served.finalScore, window.transform.Find("Stars").GetComponent<Image>().fillAmount);
		// The time field uses TextMeshPro rich-text tags to tighten the dot and shrink the
		// hundredths.
		Assert.Equal("0:02<cspace=-0.04em>.<size=26>50", text("Time"));
		// The score text is finalScore times 1000, rounded.
		Assert.Equal(Mathf.RoundToInt(served.finalScore * 1000f).ToString(), text("Score"));
		Assert.Equal("recipe_1", GamingPlatformManager.Leaderboards.Requests.Last().LeaderboardId);
		// With no personal best passed in, the BestScore line stays hidden.
		Assert.False(window.transform.Find("BestScore").gameObject.activeSelf);
		Assert.Equal(new[] { "100 %", "100 %", "75 %", "100 %" }, new[] { "Taste", "Thermal", "Technique", "Temperature" }.Select(tab => text($"Tabs/{tab}/Score")));

		Press(window, "Tabs/Technique");
		GUILeaderboardsSummaryProductButton[] rows = window.GetComponentsInChildren<GUILeaderboardsSummaryProductButton>();
		Assert.Equal(new[] { "product_908", "product_906" }, rows.Select(row => row.transform.Find("Name").GetComponent<TextMeshProUGUI>().text));
		Assert.Equal(new[] { "100 %", "25 %" }, rows.Select(row => row.transform.Find("Score").GetComponent<TextMeshProUGUI>().text));
		// Selecting the second row shows its quantity, 60g.
		rows[1].GetComponent<Button>().onClick.Invoke();
		Assert.Equal("60g", text("ProductDetails/Quantity"));

		// Reopening the window with a best of 500 shows that value in the BestScore line.
		Game.UIFacade.ShowLeaderboardsSummary(served, recipe, 10, 500);
		EngineLoop.Step(0.02f);
		window = UnityEngine.Object.FindObjectOfType<GUILeaderboardsSummary>();
		Assert.Equal("<voffset=0.16279072em>lb_pbest: </voffset><size=43>500", text("BestScore"));
	}

	[Fact]
	public void LeaderboardsDishOnTheCheckoutOpensItsOwnResultsSubmitsItsPointsAndTheNextRoundShowsThemAsBest()
	{
		TestGame.Start();
		GameManager.Me.StartLeaderboards("classic", Game.Configurations.Common.Recipes.AllRecipes.Single(r => r.ID == 1));
		// Waits for the level and its leaderboards UI, places a checkout, puts a plated dish in
		// the player's hands and clicks the checkout. It returns the results window that opens.
		GUILeaderboardsSummary Round()
		{
			TestGame.RunUntil(() => !Game.UIFacade.LoadingScreenShown && LeaderboardsUI.Me != null && LeaderboardsUI.Me.IsInitialized);
			CheckoutStand stand = TestGame.Place<CheckoutStand>("Checkout", new Vector3(5f, 0f, 0f));
			ActionsManager.Me.Pick(RecipesTests.Plate((908, 150f, true), (907, 60f, false)));
			KitchenObjectsTests.Click(stand.transform.position);
			return UnityEngine.Object.FindObjectOfType<GUILeaderboardsSummary>();
		}
		GUILeaderboardsSummary first = Round();
		int rows = first.GetComponentsInChildren<GUILeaderboardsSummaryProductButton>(true).Length;
		string points = first.transform.Find("Score").GetComponent<TextMeshProUGUI>().text;
		Assert.False(first.transform.Find("BestScore").gameObject.activeSelf);

		// Restart asks for confirmation, and Yes loads a new round. Its window is a new instance
		// with the same number of rows, and it shows the first round's points as the best.
		Press(first, "Restart");
		Press(GUIKitchen.Me.defaultPopup, "Yes");
		GUILeaderboardsSummary second = Round();
		Assert.NotSame(first, second);
		Assert.Equal(rows, second.GetComponentsInChildren<GUILeaderboardsSummaryProductButton>(true).Length);
		Assert.EndsWith(">" + points, second.transform.Find("BestScore").GetComponent<TextMeshProUGUI>().text);
	}

	[Fact]
	public void EachModeNotOwnedHasABuyButtonThatTracksTheModeAndReportsItsPurchaseOnceOwned()
	{
		TestGame.Start();
		// The event list is cleared so only events from this case are counted.
		AnalyticsWrapper.Instance.SentEvents.Clear();
		GameObject modes = GUIMenu.Me.GameModesUI.gameObject;
		string[] buyButtons = { "BuyFoodNetwork", "BuyPizza", "BuyBaking", "BuyShelter" };
		Assert.All(buyButtons, name => Assert.True(modes.transform.Find(name).gameObject.activeSelf));
		Press(modes.transform, "BuyPizza");
		EngineLoop.RunFrames(5, 0.02f);
		// Pressing one buy button is expected to send exactly one event, GameModeBuyTrack.
		Assert.Equal(new[] { "GameModeBuyTrack" }, AnalyticsWrapper.Instance.SentEvents.Select(data => data.Keys.Single()));

		// PaidDlc reports the pizza content as bought. Toggling the modes object makes it re-check
		// ownership, and the normal object is put back afterwards so later cases see no purchase.
		typeof(GamingPlatformManager).GetProperty(nameof(GamingPlatformManager.InAppPurchases)).SetValue(null, new PaidDlc("dlc_pizza"));
		EngineLoop.RunFrames(3, 0.02f);
		modes.SetActive(false);
		modes.SetActive(true);
		typeof(GamingPlatformManager).GetProperty(nameof(GamingPlatformManager.InAppPurchases)).SetValue(null, new GPInAppPurchases());
		Assert.Equal("dlc_pizza", AnalyticsWrapper.Instance.SentEvents.Last()["dlc_bought_during_game"]);
		Assert.Equal(2, AnalyticsWrapper.Instance.SentEvents.Count);
		// Only the pizza buy button is hidden; the other three stay active.
		Assert.Equal(new[] { true, false, true, true }, buyButtons.Select(name => modes.transform.Find(name).gameObject.activeSelf));
	}

	/// <summary>
	/// The platform answering that one content has been bought, as only a test may make it answer.
	/// </summary>
	private class PaidDlc : GPInAppPurchases
	{
		private readonly string dlcId;

		public PaidDlc(string dlcId) { this.dlcId = dlcId; }

		/// <summary>
		/// Returns true for every id, with isOwned set only when the id matches the stored one.
		/// </summary>
		public override bool IsDlcPurchased(string dlcId, out bool isOwned)
		{
			isOwned = dlcId == this.dlcId;
			return true;
		}
	}
}
