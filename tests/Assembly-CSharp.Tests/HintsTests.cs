/*
 * Exercises the hint system. Raising a hint shows the kitchen hint panel with the given title and
 * description. A raised hint stays raised across a save and an engine reset, and the settings
 * switch can block it. Trigger and clickable hint objects are driven through simulated physics,
 * key presses, camera aim and mouse clicks. The last case checks that the zero key toggles the
 * main menu canvas only when neither a loading screen nor a game is running.
 */
using CS.GUI;
using CS.Settings;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HintsTests
{
	/// <summary>
	/// The panel is expected to show these two strings exactly as given, which the text assertions
	/// rely on.
	/// </summary>
	private static readonly HintorialArgs Args = new HintorialArgs("hintorial_start", "hintorial_start_desc");

	/// <summary>
	/// This is resolved on each access, so it follows whichever GUIKitchen instance is current
	/// after a reset.
	/// </summary>
	private static Transform HintPanel => GUIKitchen.Me.transform.Find("Kitchen/Hint/Panel");

	[Fact]
	public void HintIsRaisedOnceAcrossSessionsAndNeverWhenDisabled()
	{
		TestGame.Career();
		Assert.True(HintPanel.gameObject.activeSelf);
		Assert.Equal("hintorial_start", HintPanel.Find("Title").GetComponent<TMP_Text>().text);
		Assert.Equal("hintorial_start_desc", HintPanel.Find("Description").GetComponent<TMP_Text>().text);
		HintPanel.Find("Close").GetComponent<Button>().onClick.Invoke();
		Assert.False(HintPanel.gameObject.activeSelf);
		// Raising a hint that has already been raised returns false and shows nothing.
		Assert.False(Hintorial.Me.Raise(HintorialType.Start, Args));

		// Saving before the engine reset is what lets the raised flag survive into the next
		// session.
		PlayerPrefs.Save();
		EngineLoop.Reset();
		Assert.True(Hintorial.Me.Raised(HintorialType.Start));
		Assert.False(Hintorial.Me.Raise(HintorialType.Start, Args));

		Hintorial.Me.ResetAll();
		PlayerPrefs.Save();
		// With the hint setting off, even a cleared hint is neither raised nor recorded. The
		// setting is switched back on at the end so later cases find it enabled.
		INI.GlobalConfig.SetBool("general", "hintTutorial", false);
		EngineLoop.Reset();
		Assert.False(Hintorial.Me.Raise(HintorialType.Start, Args));
		Assert.False(Hintorial.Me.Raised(HintorialType.Start));
		INI.GlobalConfig.SetBool("general", "hintTutorial", true);
	}

	[Fact]
	public void TriggerRaisesWhenThePlayerEntersAndClickableOnEitherClick()
	{
		TestGame.Career();
		HintPanel.gameObject.SetActive(false);
		Hintorial.Me.Reset(HintorialType.Start);
		GameObject triggerObject = new GameObject("HintTrigger");
		triggerObject.transform.position = new Vector3(0f, 0f, 3f);
		BoxCollider triggerCollider = triggerObject.AddComponent<BoxCollider>();
		triggerCollider.isTrigger = true;
		HintorialTrigger trigger = triggerObject.AddComponent<HintorialTrigger>();
		trigger.args = Args;
		EngineLoop.Step(0.02f);

		// Disabling the trigger turns its collider off, so it can no longer fire.
		Hintorial.Me.SetTrigger(HintorialType.Start, false);
		Assert.False(triggerCollider.enabled);
		Hintorial.Me.SetTrigger(HintorialType.Start, true);

		// A crate entering the trigger volume must not raise the hint; only the player is expected
		// to.
		GameObject other = new GameObject("Crate");
		other.transform.position = triggerObject.transform.position;
		other.AddComponent<BoxCollider>();
		other.AddComponent<Rigidbody>();
		EngineLoop.Step(0.02f);
		Assert.False(Hintorial.Me.Raised(HintorialType.Start));

		// Holding W walks the player toward the trigger at z 3. RunUntil stops on the first frame
		// the panel shows, so a z between 2 and 3 means the hint fired on entry.
		InputState.SetKey(KeyCode.W, true);
		TestGame.RunUntil(() => HintPanel.gameObject.activeSelf);
		InputState.SetKey(KeyCode.W, false);
		Assert.InRange(Player.Me.transform.position.z, 2f, 3f);

		Hintorial.Me.Reset(HintorialType.Start);
		HintPanel.gameObject.SetActive(false);
		HintorialClickable clickable = TestGame.Place<HintorialClickable>("Clickable", new Vector3(5f, 0f, 0f));
		clickable.args = Args;
		// Aims the camera straight down from one unit above the clickable, then presses and
		// releases the given mouse button on the following two frames.
		void ClickWith(int button)
		{
			FpsCamera.Me.transform.position = clickable.transform.position + Vector3.up;
			FpsCamera.Me.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
			EngineLoop.Step(0.02f);
			InputState.SetMouseButton(button, true);
			EngineLoop.Step(0.02f);
			InputState.SetMouseButton(button, false);
			EngineLoop.Step(0.02f);
		}
		// A right click raises the hint. The next left click finds it already raised, so the panel
		// stays hidden. After a reset, a left click raises it again.
		ClickWith(1);
		Assert.True(HintPanel.gameObject.activeSelf);
		HintPanel.gameObject.SetActive(false);
		ClickWith(0);
		Assert.False(HintPanel.gameObject.activeSelf);
		Hintorial.Me.Reset(HintorialType.Start);
		ClickWith(0);
		Assert.True(HintPanel.gameObject.activeSelf);

		// Once the trigger object is destroyed, SetTrigger no longer reaches its collider, which
		// stays enabled.
		Object.Destroy(triggerObject);
		EngineLoop.Step(0.02f);
		Hintorial.Me.SetTrigger(HintorialType.Start, false);
		Assert.True(triggerCollider.enabled);
	}

	[Fact]
	public void ZeroKeyTogglesTheMenuCanvasOnlyOutsideGameplayWithoutLoadingScreen()
	{
		TestGame.Start();
		Canvas canvas = GUIMenu.Me.MainMenuUI.GetComponent<Canvas>();

		// Presses and releases the zero key on separate frames, so each call counts as one key
		// press.
		void PressZero()
		{
			InputState.SetKey(KeyCode.Alpha0, true);
			EngineLoop.Step(0.02f);
			InputState.SetKey(KeyCode.Alpha0, false);
			EngineLoop.Step(0.02f);
		}

		// The first press disables the Canvas component but keeps its object active, and the
		// second press re-enables it.
		PressZero();
		Assert.False(canvas.enabled);
		Assert.True(canvas.gameObject.activeSelf);
		PressZero();
		Assert.True(canvas.enabled);

		// When the canvas object is inactive, a press activates it and leaves the canvas enabled.
		canvas.gameObject.SetActive(false);
		PressZero();
		Assert.True(canvas.gameObject.activeSelf);
		Assert.True(canvas.enabled);

		// While the loading screen shows, and later during a game, the key leaves the canvas
		// untouched.
		Game.UIFacade.ShowLoadingScreen();
		PressZero();
		Assert.True(canvas.enabled);
		Game.UIFacade.HideLoadingScreen();

		GameManager.Me.StartBaseSandbox("classic");
		TestGame.RunUntil(() => GameManager.DuringGame);
		PressZero();
		Assert.True(canvas.enabled);
	}
}
