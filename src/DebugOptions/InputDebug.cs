/*
 * Shows live controller state as two tables side by side, axes first and then buttons, inside a
 * 400-pixel-wide box. Each table is two vertical columns drawn one after the other: a column of
 * captions and a column of values. IMGUI lines the columns up only by row order, so a caption and
 * its value must sit at the same position in their lists. Unlike the base default, this panel is
 * also offered while in the menu.
 */
using UnityEngine;

namespace DebugOptions
{
    public class InputDebug : ToolDebugBase
{
    public override GameState ContentState => ContentDebugExtensions.NonMenuState(this);
    public override string DebugName => "Input";
    /// <summary>
    /// This overrides the base default of false, so the input panel can be opened from the menu.
    /// </summary>
    public override bool AvailableInMenu => true;

    /// <summary>
    /// These option arrays are built once per instance and reused every frame. This option set
    /// makes a column expand to fill its box.
    /// </summary>
    internal readonly GUILayoutOption[] debugInfoLayoutOptions = {GUILayout.ExpandWidth(true), GUILayout.ExpandHeight(true)};
    /// <summary>
    /// This gives the outer boxes a fixed 400-pixel width and full height.
    /// </summary>
    internal readonly GUILayoutOption[] mainDebugBoxInfoLayoutOptions = { GUILayout.Width(400f), GUILayout.ExpandHeight(true) };

    public override void DrawContent()
    {
        // DrawAxes and DrawButtons each open their own 400-wide box nested inside this one, so the
        // two tables sit side by side.
        GUILayout.BeginHorizontal("box", mainDebugBoxInfoLayoutOptions);
        DrawAxes();
        DrawButtons();
        GUILayout.EndHorizontal();
    }

    /// <summary>
    /// The right column shows each action's GetButton result as "True" or "False", matched row by
    /// row to the captions on the left.
    /// </summary>
    internal void DrawButtons()
    {
        GUILayout.BeginHorizontal("box", mainDebugBoxInfoLayoutOptions);

        // There are 29 captions, and they must stay in step with the 29 value rows below. Adding,
        // removing or reordering one side alone shifts every later pairing.
        GUILayout.BeginVertical(debugInfoLayoutOptions);
        GUILayout.Label("UISubmit");
        GUILayout.Label("UICancel");
        GUILayout.Label("Left Click");
        GUILayout.Label("Right Click");
        GUILayout.Label("Accept");
        GUILayout.Label("Special Action");
        GUILayout.Label("Cancel");
        GUILayout.Label("Menu");
        GUILayout.Label("Object Manipulation");
        GUILayout.Label("Throw");
        GUILayout.Label("Photomode");
        GUILayout.Label("Timer Minutes Up");
        GUILayout.Label("Timer Minutes Down");
        GUILayout.Label("Timer Seconds Up");
        GUILayout.Label("Timer Seconds Down");
        GUILayout.Label("Change Pick Mode (type)");
        GUILayout.Label("Run");
        GUILayout.Label("No Gravity");
        GUILayout.Label("Tutorial Window");
        GUILayout.Label("Crouch");
        GUILayout.Label("Screenshot");
        GUILayout.Label("Quicksave");
        GUILayout.Label("Left Stick Button");
        GUILayout.Label("Right Stick Button");
        GUILayout.Label("Left Shoulder Button");
        GUILayout.Label("Right Shoulder Button");
        GUILayout.Label("D-Pad Up");
        GUILayout.Label("D-Pad Down");
        GUILayout.Label("Winter Tutorial Window");

        GUILayout.EndVertical();

        GUILayout.BeginVertical(debugInfoLayoutOptions);
        // The UISubmit and UICancel rows read the Accept and Cancel actions, so they always show
        // the same values as the Accept and Cancel rows further down.
        GUILayout.Label(Game.Input.Accept.GetButton().ToString());
        GUILayout.Label(Game.Input.Cancel.GetButton().ToString());
        GUILayout.Label(Game.Input.LeftClick.GetButton().ToString());
        GUILayout.Label(Game.Input.RightClick.GetButton().ToString());
        GUILayout.Label(Game.Input.Accept.GetButton().ToString());
        GUILayout.Label(Game.Input.SpecialAction.GetButton().ToString());
        GUILayout.Label(Game.Input.Cancel.GetButton().ToString());
        GUILayout.Label(Game.Input.Menu.GetButton().ToString());
        // Captions and actions pair by position, not by name. For example, "Object Manipulation"
        // reads AdvancedControls and "Run" reads WalkRun.
        GUILayout.Label(Game.Input.AdvancedControls.GetButton().ToString());
        GUILayout.Label(Game.Input.Throw.GetButton().ToString());
        GUILayout.Label(Game.Input.Photomode.GetButton().ToString());
        GUILayout.Label(Game.Input.TimerMinutesUp.GetButton().ToString());
        GUILayout.Label(Game.Input.TimerMinutesDown.GetButton().ToString());
        GUILayout.Label(Game.Input.TimerSecondsUp.GetButton().ToString());
        GUILayout.Label(Game.Input.TimerSecondsDown.GetButton().ToString());
        GUILayout.Label(Game.Input.ChangePickMode.GetButton().ToString());
        GUILayout.Label(Game.Input.WalkRun.GetButton().ToString());
        GUILayout.Label(Game.Input.NoGravity.GetButton().ToString());
        GUILayout.Label(Game.Input.TutorialWindow.GetButton().ToString());
        GUILayout.Label(Game.Input.Crouch.GetButton().ToString());
        GUILayout.Label(Game.Input.Screenshot.GetButton().ToString());
        GUILayout.Label(Game.Input.Quicksave.GetButton().ToString());
        GUILayout.Label(Game.Input.LeftStickButton.GetButton().ToString());
        GUILayout.Label(Game.Input.RightStickButton.GetButton().ToString());
        GUILayout.Label(Game.Input.LeftShoulderButton.GetButton().ToString());
        GUILayout.Label(Game.Input.RightShoulderButton.GetButton().ToString());
        GUILayout.Label(Game.Input.DPadUp.GetButton().ToString());
        GUILayout.Label(Game.Input.DPadDown.GetButton().ToString());
        GUILayout.Label(Game.Input.WinterTutorialWindow.GetButton().ToString());
        GUILayout.EndVertical();

        GUILayout.EndHorizontal();
    }

    /// <summary>
    /// Axis values are formatted with "F2", two decimals. For example, -0.456 shows as "-0.46".
    /// </summary>
    internal void DrawAxes()
    {
        GUILayout.BeginHorizontal("box", mainDebugBoxInfoLayoutOptions);

        GUILayout.BeginVertical(debugInfoLayoutOptions);
        GUILayout.Label("UIHorizontal (RAW)");
        GUILayout.Label("UIVertical (RAW)");
        GUILayout.Label("UITabs");
        GUILayout.Label("Horizontal Movement");
        GUILayout.Label("Vertical Movement");
        GUILayout.Label("Look (horizontal)(RAW)");
        GUILayout.Label("Look (vertical)(RAW)");
        GUILayout.Label("Context Horizontal");
        GUILayout.Label("Context Vertical");
        GUILayout.Label("Context Rotate Horizontal");
        GUILayout.Label("Context Alt Rotate Horizontal");
        GUILayout.Label("Context Rotate Vertical");
        GUILayout.Label("Scroll");
        GUILayout.EndVertical();

        GUILayout.BeginVertical(debugInfoLayoutOptions);
        // The UI rows show the smoothed value first and then the raw value after an opening
        // parenthesis.
        GUILayout.Label(Game.Input.UIHorizontal.GetAxis().ToString("F2") + " (" + Game.Input.UIHorizontal.GetAxisRaw().ToString("F2"));
        GUILayout.Label(Game.Input.UIVertical.GetAxis().ToString("F2") + " (" + Game.Input.UIVertical.GetAxisRaw().ToString("F2"));
        GUILayout.Label(Game.Input.UITabs.GetAxis().ToString("F2"));
        GUILayout.Label(Game.Input.MoveHorizontal.GetAxis().ToString("F2"));
        GUILayout.Label(Game.Input.MoveVertical.GetAxis().ToString("F2"));
        // The Look rows show smoothed then raw in parentheses. For example, a smoothed 0.3 with a
        // raw 1 shows as "0.30(1.00)".
        GUILayout.Label(Game.Input.CameraHorizontal.GetAxis().ToString("F2") + "(" + Game.Input.CameraHorizontal.GetAxisRaw().ToString("F2") + ")");
        GUILayout.Label(Game.Input.CameraVertical.GetAxis().ToString("F2") + "(" + Game.Input.CameraVertical.GetAxisRaw().ToString("F2") + ")");
        // The four "Context" captions read the Strategy axes, again matched only by position.
        GUILayout.Label(Game.Input.StrategyHorizontal.GetAxis().ToString("F2"));
        GUILayout.Label(Game.Input.StrategyVertical.GetAxis().ToString("F2"));
        GUILayout.Label(Game.Input.StrategyRotateHorizontal.GetAxis().ToString("F2"));
        GUILayout.Label(Game.Input.StrategyAltRotateHorizontal.GetAxis().ToString("F2"));
        GUILayout.Label(Game.Input.StrategyRotateVertical.GetAxis().ToString("F2"));
        GUILayout.Label(Game.Input.Scroll.GetAxis().ToString("F2"));
        GUILayout.EndVertical();

        GUILayout.EndHorizontal();
    }
}
}
