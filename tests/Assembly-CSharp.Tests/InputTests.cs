/*
 * Drives the game's input wrapper over Rewired with simulated keyboard, mouse and joystick state,
 * advancing one 60 Hz frame at a time. The cases check button down, held and up on their exact
 * frames, axis sign and reversal, and controller-change events and icon sets when switching
 * between joystick and keyboard. They also check keyboard maps enabled by the saved layout, icon
 * lookup per action and controller, and the tutorial hint panel that shows a label only on frames
 * where it is requested.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CS.GUI;
using Rewired;
using UnityEngine;
using Xunit;

public class InputTests
{
	/// <summary>
	/// Steps one frame at 60 frames a second. Down and up states hold only for the frame that
	/// follows a key change.
	/// </summary>
	private static void Frame() => EngineLoop.Step(1f / 60f);

	[Fact]
	public void ButtonsAndAxesReportHeldPressedAndReleasedOnTheirFrames()
	{
		TestGame.Start();
		InputManager input = Game.Input;

		InputState.SetKey(KeyCode.Escape, true);
		Frame();
		// The false argument reads the button without requesting a hint; the last case passes true
		// to show one.
		Assert.True(input.Menu.GetButtonDown(false));
		Assert.True(input.Menu.GetButton(false));
		Frame();
		Assert.False(input.Menu.GetButtonDown(false));
		Assert.True(input.Menu.GetButton(false));
		InputState.SetKey(KeyCode.Escape, false);
		Frame();
		Assert.True(input.Menu.GetButtonUp(false));
		Assert.False(input.Menu.GetButton(false));

		InputState.SetKey(KeyCode.A, true);
		Frame();
		// A drives the raw horizontal axis to -1. The smoothed axis is only expected to be
		// negative, not yet at -1.
		Assert.Equal(-1f, input.MoveHorizontal.GetAxisRaw());
		Assert.True(input.MoveHorizontal.GetAxis() < 0f);
		Assert.True(input.MoveHorizontal.GetButtonDown(AxisRange.Negative, false));
		Assert.False(input.MoveHorizontal.GetButton(AxisRange.Positive, false));
		// Reversal takes effect immediately and flips the raw value without another frame.
		input.MoveHorizontal.SetAxisReversal(true);
		Assert.Equal(1f, input.MoveHorizontal.GetAxisRaw());
		InputState.SetKey(KeyCode.A, false);
		Frame();
		Assert.True(input.MoveHorizontal.GetButtonUp(AxisRange.Negative, false));
	}

	[Fact]
	public void ControllerChangesAreRaisedOncePerCrossingAndLoadJoystickDefaults()
	{
		TestGame.Start();
		List<ControllerType> changes = new List<ControllerType>();
		Game.Input.OnControllerChanged += changes.Add;
		Joystick pad = JoystickState.Connect("Sony DualShock 4", new Guid(Game.Configurations.Common.InputManager.DualShockJoystickGUID));
		Frame();
		// Connecting the joystick is expected to load its default maps straight away.
		Assert.NotEmpty(Game.Input.PlayerInput.controllers.maps.GetMaps(pad));

		// Two joystick buttons on separate frames raise only one change event, because the
		// controller type changes only on the first.
		JoystickState.SetButton(pad, "Cross", true);
		Frame();
		JoystickState.SetButton(pad, "Circle", true);
		Frame();
		Assert.Equal(new[] { ControllerType.Joystick }, changes);
		Assert.True(Game.Input.JoystickControl);
		Assert.Equal(InputLibrary.DualShockController, Game.Input.GetInputLibrary());
		Assert.NotEmpty(Game.Input.PlayerInput.controllers.maps.GetMaps(pad));
		Assert.Same(Game.Configurations.Common.InputManager.PsIcons, Game.Input.TargetIcons);
		Frame();
		Assert.True(Game.Input.LeftClick.GetButton(false));

		// The keyboard key, then the mouse button, adds a single Keyboard event; the mouse click
		// does not add a separate one.
		InputState.SetKey(KeyCode.W, true);
		Frame();
		InputState.SetMouseButton(0, true);
		Frame();
		Assert.Equal(new[] { ControllerType.Joystick, ControllerType.Keyboard }, changes);
		Assert.Equal(InputLibrary.KeyboardAndMouse, Game.Input.GetInputLibrary());
	}

	[Fact]
	public void OnlyTheSavedKeyboardLayoutsMapsAreEnabled()
	{
		TestGame.Start();
		// Layout 1 is the startup value, and with it every keyboard map is enabled.
		Assert.Equal(1, PlayerPrefs.GetInt("Keyboardlayout"));
		Assert.All(Game.Input.PlayerInput.controllers.maps.GetAllMaps(ControllerType.Keyboard), map => Assert.True(map.enabled));

		PlayerPrefs.SetInt("Keyboardlayout", 0);
		PlayerPrefs.Save();
		// After rebooting with layout 0 saved, every keyboard map is disabled and Escape no longer
		// registers as Menu. Mouse maps keep working.
		TestGame.Boot();
		Assert.All(Game.Input.PlayerInput.controllers.maps.GetAllMaps(ControllerType.Keyboard), map => Assert.False(map.enabled));
		InputState.SetKey(KeyCode.Escape, true);
		Frame();
		Assert.False(Game.Input.Menu.GetButton(false));
		Assert.Contains(Game.Input.PlayerInput.controllers.maps.GetAllMaps(ControllerType.Mouse), map => map.enabled);
	}

	[Fact]
	public void IconsComeFromEnabledBindingsOrTheCustomIconAction()
	{
		TestGame.Start();
		InputManager.IconsManager icons = Game.Input.Icons;

		// The bool selects the pressed sprite. Scroll on a joystick is expected to fall back to
		// the mouse wheel icon and key name, while Crouch has no icon there at all.
		Assert.Equal("Escape", icons.GetIconForAction("Menu", AxisRange.Full, out string menuKey, false, ControllerType.Keyboard, ControllerType.Mouse).name);
		Assert.Equal("Escape", menuKey);
		Assert.Equal("MouseLeftPressed", icons.GetIconForAction("Left Click", AxisRange.Full, out string clickKey, true, ControllerType.Keyboard, ControllerType.Mouse).name);
		Assert.Equal("MouseWheel", icons.GetIconForAction("Scroll", AxisRange.Full, out string scrollKey, false, ControllerType.Joystick).name);
		Assert.Equal("Mouse Wheel", scrollKey);
		Assert.Null(icons.GetIconForAction("Crouch", AxisRange.Full, out _, false, ControllerType.Joystick));

		GameObject parent = new GameObject("RecipeCard");
		GUIInputTutorial cardLabel = new GameObject("CardLabel").AddComponent<GUIInputTutorial>();
		// A hint given a label and a parent is expected to appear under that parent. One given
		// only a text key goes to the kitchen tutorial panel.
		Game.Input.RecipeSelected.ShowUIHint("ui_select", cardLabel, parent);
		Game.Input.LeftClick.ShowUIHint("ui_click");
		Frame();
		Assert.Equal("ui_select", parent.GetComponentInChildren<GUIInputTutorial>().TextKey);
		Assert.Equal("ui_click", GUIKitchen.Me.tutorial.GetComponentInChildren<GUIInputTutorial>().TextKey);
	}

	[Fact]
	public void HintsShowForTheFrameTheyAreRequestedAndThePanelSlides()
	{
		TestGame.Start();
		GUITutorial panel = GUIKitchen.Me.tutorial;
		RectTransform panelTransform = (RectTransform)panel.transform;
		Frame();
		// 280 is the hidden x position. While shown, the panel slides toward -20, and the range
		// checks catch it part way.
		Assert.Equal(280f, panelTransform.anchoredPosition.x);

		Game.Input.Menu.GetButton(true, "ui_pause");
		Frame();
		GUIInputTutorial label = panel.GetComponentInChildren<GUIInputTutorial>();
		Assert.True(label.gameObject.activeSelf);
		Assert.Equal("ui_pause", label.TextKey);
		Assert.Equal("Escape", label.Icon.name);
		Assert.InRange(panelTransform.anchoredPosition.x, -19f, 279f);
		// Requesting the hint on every frame keeps the label up. One frame plus 24 more bring the
		// panel fully to -20.
		for (int i = 0; i < 24; i++)
		{
			Game.Input.Menu.GetButton(true, "ui_pause");
			Frame();
		}
		Assert.Equal(-20f, panelTransform.anchoredPosition.x);

		// A single frame without a request hides the label at once. The panel is still sliding
		// after 22 more frames and reaches 280 two frames later.
		Frame();
		Assert.False(label.gameObject.activeSelf);
		for (int i = 0; i < 22; i++)
		{
			Frame();
		}
		Assert.InRange(panelTransform.anchoredPosition.x, -19f, 279f);
		Frame();
		Frame();
		Assert.Equal(280f, panelTransform.anchoredPosition.x);
	}
}
