using CS.GUI;
using CS.Settings;
using UnityEngine;
using Xunit;

public class HintsTests
{
	private static readonly HintorialArgs Args = new HintorialArgs("hintorial_start", "hintorial_start_desc");

	[Fact]
	public void HintIsRaisedOnceAcrossSessionsAndNeverWhenDisabled()
	{
		TestGame.Start();
		HintorialArgs shown = null;
		Hintorial.Me.Register(HintorialType.Start, args => shown = args);

		Assert.True(Hintorial.Me.Raise(HintorialType.Start, Args));
		Assert.Same(Args, shown);
		Assert.False(Hintorial.Me.Raise(HintorialType.Start, Args));

		PlayerPrefs.Save();
		EngineLoop.Reset();
		Assert.True(Hintorial.Me.Raised(HintorialType.Start));
		Assert.False(Hintorial.Me.Raise(HintorialType.Start, Args));

		Hintorial.Me.ResetAll();
		PlayerPrefs.Save();
		INI.GlobalConfig.SetBool("general", "hintTutorial", false);
		EngineLoop.Reset();
		Assert.False(Hintorial.Me.Raise(HintorialType.Start, Args));
		Assert.False(Hintorial.Me.Raised(HintorialType.Start));
		INI.GlobalConfig.SetBool("general", "hintTutorial", true);
	}

	[Fact]
	public void TriggerRaisesWhenThePlayerEntersAndClickableOnEitherClick()
	{
		TestGame.Start();
		int raised = 0;
		Hintorial.Me.Register(HintorialType.Start, args => raised++);
		GameObject triggerObject = new GameObject("HintTrigger");
		BoxCollider triggerCollider = triggerObject.AddComponent<BoxCollider>();
		triggerCollider.isTrigger = true;
		HintorialTrigger trigger = triggerObject.AddComponent<HintorialTrigger>();
		trigger.args = Args;
		EngineLoop.Step(0.02f);

		Hintorial.Me.SetTrigger(HintorialType.Start, false);
		Assert.False(triggerCollider.enabled);
		Hintorial.Me.SetTrigger(HintorialType.Start, true);

		GameObject other = new GameObject("Crate");
		other.AddComponent<BoxCollider>();
		other.AddComponent<Rigidbody>();
		EngineLoop.Step(0.02f);
		Assert.Equal(0, raised);

		GameObject player = new GameObject("Player") { layer = LayerMask.NameToLayer("Player") };
		player.transform.position = new Vector3(5f, 0f, 0f);
		player.AddComponent<BoxCollider>();
		player.AddComponent<Rigidbody>();
		EngineLoop.Step(0.02f);
		Assert.Equal(0, raised);
		player.transform.position = Vector3.zero;
		EngineLoop.Step(0.02f);
		Assert.Equal(1, raised);

		Hintorial.Me.Reset(HintorialType.Start);
		HintorialClickable clickable = new GameObject("Clickable").AddComponent<HintorialClickable>();
		clickable.args = Args;
		Assert.True(clickable.OnRightClick());
		Assert.False(clickable.OnLeftClick());
		Hintorial.Me.Reset(HintorialType.Start);
		Assert.True(clickable.OnLeftClick());
	}

	[Fact]
	public void ZeroKeyTogglesTheMenuCanvasOnlyOutsideGameplayWithoutLoadingScreen()
	{
		TestGame.Start();
		Canvas canvas = GUIMenu.Me.MainMenuUI.GetComponent<Canvas>();

		void PressZero()
		{
			InputState.SetKey(KeyCode.Alpha0, true);
			EngineLoop.Step(0.02f);
			InputState.SetKey(KeyCode.Alpha0, false);
			EngineLoop.Step(0.02f);
		}

		PressZero();
		Assert.False(canvas.enabled);
		Assert.True(canvas.gameObject.activeSelf);
		PressZero();
		Assert.True(canvas.enabled);

		canvas.gameObject.SetActive(false);
		PressZero();
		Assert.True(canvas.gameObject.activeSelf);
		Assert.True(canvas.enabled);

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
