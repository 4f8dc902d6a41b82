/*
 * Exercises the debug panels through GUIState: a button is clicked by its caption, and Drawn lists
 * the strings drawn on the following frames. The panels covered are hover stats with a hover lock,
 * input state, intercom locking and the streaming mip-map window. Which panels are offered depends
 * on the game mode.
 */
using CS.GUI;
using DebugOptions;
using Shelter.EnvironmentScene;
using UnityEngine;
using Xunit;

public class DebugPanelsTests
{
	/// <summary>
	/// Two frames after the click let its effect show up in Drawn.
	/// </summary>
	private static void Press(string caption)
	{
		GUIState.Click(caption);
		EngineLoop.Step(0.02f);
		EngineLoop.Step(0.02f);
	}

	[Fact]
	public void HoverPanelShowsTheHoveredContainersStatsAndLocksTheHover()
	{
		TestGame.Career();
		// The bowl holds a real tomato part as a child plus a virtual part. The panel lists both
		// quantities and the tomato's thermal frying goodness, each with its tab indentation.
		Container bowl = TestGame.Place<Container>("Bowl", new Vector3(0f, 0f, 1.5f));
		ProductPart tomato = new GameObject("Tomato").AddComponent<ProductPart>();
		tomato.stats = new ProductPartStats { productID = 906, quantity = 50f };
		tomato.stats.thermalGoodness.Areas[0].Points[GoodnesType.ThermalFrying] = 0.5f;
		tomato.transform.SetParent(bowl.transform);
		bowl.virtualProductPartStats.Add(new ProductPartStats { productID = 903, quantity = 20f });
		FpsCamera.Me.transform.position = bowl.transform.position + Vector3.up;
		FpsCamera.Me.transform.rotation = Quaternion.Euler(90f, 0f, 0f);

		Press("Hover");
		Assert.Contains("Tomato", GUIState.Drawn);
		Assert.Contains("\tQUANTITY 50", GUIState.Drawn);
		Assert.Contains("\t\tTHERMAL ThermalFrying 0.5", GUIState.Drawn);
		Assert.Contains("\tQUANTITY 20", GUIState.Drawn);

		// Once locked, the bowl stays the hovered object after the camera moves 5 units aside.
		Press("Hover is Locked: False");
		FpsCamera.Me.transform.position += Vector3.right * 5f;
		EngineLoop.Step(0.02f);
		Assert.Same(bowl, Game.KitchenServices.KitchenInput.CurrentHovered);
		Assert.Contains("Hover is Locked: True", GUIState.Drawn);
	}

	[Fact]
	public void InputPanelIsOfferedInTheMenuAndShowsAxesAndButtons()
	{
		TestGame.Start();
		EngineLoop.Step(0.02f);
		// The main menu offers no Hover panel.
		Assert.DoesNotContain("Hover", GUIState.Drawn);

		InputState.SetMouseButton(0, true);
		Press("Input");
		// Entries are read by position, counted from the one after the "Winter Tutorial Window"
		// label, with mouse button 0 held down.
		int values = GUIState.Drawn.IndexOf("Winter Tutorial Window") + 1;
		Assert.Equal("True", GUIState.Drawn[values + 2]);
		Assert.Equal("False", GUIState.Drawn[values + 3]);
		Assert.Contains("Scroll", GUIState.Drawn);
		Assert.Contains("0.00(0.00)", GUIState.Drawn);
	}

	[Fact]
	public void IntercomPanelLocksTheIntercomWhichHoldsTheCustomEvent()
	{
		TestGame.Career();
		Press("Intercom");
		// The career kitchen offers no MipMaps panel.
		Assert.DoesNotContain("MipMaps", GUIState.Drawn);
		Press("LOCK INTERCOM");
		Assert.True(GUIKitchen.Me.intercom.Locked);
		Assert.Contains("INTERCOM. Locked: True", GUIState.Drawn);

		// While locked, the intercom doesn't play the custom message. Unlocking plays it and
		// leaves no queued intercom events.
		new IntercomeDebug().InvokeCustomIntercom("Hurry up!");
		EngineLoop.Step(0.02f);
		Assert.Null(GUIKitchen.Me.intercom.Current);
		Press("UNLOCK INTERCOM");
		Assert.Equal(new[] { "Hurry up!" }, GUIKitchen.Me.intercom.Current.Lines);
		Assert.Empty(EventsManager.Me.IntercomEvents);
	}

	[Fact]
	public void MipMapPanelOpensItsWindowWithFiguresAndRequestsALevel()
	{
		TestGame.Start();
		GameManager.Me.StartShelterSandbox("shelter");
		TestGame.RunUntil(() => GameManager.DuringGame);
		// The mip-map window content appears only after its own button is pressed and hides again
		// on Close.
		Press("MipMaps");
		Assert.DoesNotContain("(Texture) default", GUIState.Drawn);

		Press("Streaming mip maps debug");
		Assert.Contains("(Texture) default", GUIState.Drawn);
		Assert.Contains("Streaming mip maps max level reduction: 2", GUIState.Drawn);
		Assert.Contains("Current texture memory: 0.0M", GUIState.Drawn);
		SceneMipMapsController controller = Game.CurrentShelterGameService.EnvironmentSceneService.CurrentEnvironmentSceneData.SceneMipMapsController;
		// "1" requests mip level 1; clearing sets the request back to -1.
		Press("1");
		Assert.Equal(1, controller.RequestedMipMapLevel);
		Press("Clear requested mipmaps");
		Assert.Equal(-1, controller.RequestedMipMapLevel);

		Press("Close");
		Assert.DoesNotContain("(Texture) default", GUIState.Drawn);
	}
}
