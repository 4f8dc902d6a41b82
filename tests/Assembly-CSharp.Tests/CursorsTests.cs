/*
 * Checks which custom cursor the controller shows over clickable objects in each kitchen mode, and
 * how a forced cursor and an animation-time request behave. Each case places a clickable far from
 * the kitchen and looks straight down at it, sometimes with an item in hand. It then reads
 * CurrentCursor after two frames.
 */
using System.Linq;
using Baking;
using CS.GUI;
using Pizza;
using Shelter.Farm;
using UnityEngine;
using Xunit;

public class CursorsTests
{
	private static CustomCursorsController Cursors => Object.FindObjectOfType<CustomCursorsController>();

	/// <summary>
	/// Places a T at the point, runs the optional setUp on it, and picks up the held item if one is
	/// given. It then puts the camera one unit above, pitched 90 degrees so it faces straight down.
	/// Two 0.02 s frames let hover and cursor update before CurrentCursor is read. Points within a
	/// test are 2 units apart so each placed object is hovered on its own.
	/// </summary>
	private static CustomCursor Over<T>(Vector3 at, System.Action<T> setUp = null, IMovable held = null) where T : Clickable
	{
		T hovered = TestGame.Place<T>(typeof(T).Name, at);
		setUp?.Invoke(hovered);
		if (held != null)
			ActionsManager.Me.Pick(held);
		FpsCamera.Me.transform.position = at + Vector3.up;
		FpsCamera.Me.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
		EngineLoop.RunFrames(2, 0.02f);
		return Cursors.CurrentCursor;
	}

	[Fact]
	public void HoveredDoorTurnsOnOnlyItsCursorDisplay()
	{
		TestGame.Career();
		Assert.Equal(CustomCursor.DoorOpen, Over<Door>(new Vector3(100f, 0f, 100f)));
		// Only the display whose type matches the current cursor is active.
		Assert.Equal(new[] { CustomCursor.DoorOpen }, Cursors.displays.Where(d => d.gameObject.activeSelf).Select(d => d.cursorType));
		// Once opened, the same hovered door shows DoorClose.
		Object.FindObjectOfType<Door>().Open();
		EngineLoop.Step(0.02f);
		Assert.Equal(CustomCursor.DoorClose, Cursors.CurrentCursor);
	}

	[Fact]
	public void ForcedCursorHoldsWhileCountingDownFirstMatchWinsAndNothingBeforeStart()
	{
		TestGame.Career();
		Over<Door>(new Vector3(100f, 0f, 100f));
		// Zoom is forced for 0.05 s. It still shows after three 0.02 s frames and has given way to
		// the door's cursor two frames later.
		TestGame.Set(Cursors, "forcedCursor", CustomCursor.Zoom);
		TestGame.Set(Cursors, "forcedCursorTime", 0.05f);
		EngineLoop.RunFrames(3, 0.02f);
		Assert.Equal(CustomCursor.Zoom, Cursors.CurrentCursor);
		EngineLoop.RunFrames(2, 0.02f);
		Assert.Equal(CustomCursor.DoorOpen, Cursors.CurrentCursor);
		TestGame.Set(Cursors, "forcedCursorTime", 10f);
		EngineLoop.Step(0.02f);
		// ResetCursorToDefault brings back the door's cursor even though forcedCursorTime was just
		// set to ten seconds.
		Cursors.ResetCursorToDefault();
		EngineLoop.Step(0.02f);
		Assert.Equal(CustomCursor.DoorOpen, Cursors.CurrentCursor);
		// With the repair icon mode on, Repair is shown over the still-hovered door.
		RepairMode.Me.iconMode = RepairMode.IconMode.Repair;
		EngineLoop.Step(0.02f);
		Assert.Equal(CustomCursor.Repair, Cursors.CurrentCursor);

		// A newly instantiated controller ignores SetCursorAnimationTime until it has run a frame.
		// frameLength stays 0 before the step and becomes 2 after it.
		CustomCursorsController fresh = Object.Instantiate(Resources.Load<GameObject>("UI/Cursors")).GetComponent<CustomCursorsController>();
		CustomCursorDisplay zoom = fresh.GetComponentsInChildren<CustomCursorDisplay>(true).First(d => d.cursorType == CustomCursor.Zoom);
		fresh.SetCursorAnimationTime(CustomCursor.Zoom, 2f);
		Assert.Equal(0f, zoom.frameLength);
		EngineLoop.Step(0.02f);
		fresh.SetCursorAnimationTime(CustomCursor.Zoom, 2f);
		Assert.Equal(2f, zoom.frameLength);
	}

	[Fact]
	public void CareerKitchenCursors()
	{
		TestGame.Career();
		Assert.Equal(CustomCursor.SwitchButton, Over<Knob>(new Vector3(100f, 0f, 100f)));
		Assert.Equal(CustomCursor.Button, Over<Radio>(new Vector3(102f, 0f, 100f)));
		Assert.Equal(CustomCursor.PickUp, Over<Egg>(new Vector3(104f, 0f, 100f)));
	}

	[Fact]
	public void PizzaKitchenCursors()
	{
		TestGame.Pizza();
		Assert.Equal(CustomCursor.PizzaBellOrderingEnabled, Over<Bell>(new Vector3(100f, 0f, 100f)));
		Assert.Equal(CustomCursor.PizzaOvenCombustorAddFuelDisabled, Over<PizzaOvenCombustor>(new Vector3(102f, 0f, 100f)));
		Assert.Equal(CustomCursor.PizzaCantRollDough, Over<RollingPinClickableComponent>(new Vector3(104f, 0f, 100f)));
	}

	[Fact]
	public void BakingKitchenCursors()
	{
		TestGame.Start();
		GameManager.Me.StartBaking("bakery", false);
		TestGame.RunUntil(() => GameManager.DuringGame);
		Assert.Equal(CustomCursor.CantSkipDay, Over<Baking.Clock>(new Vector3(100f, 0f, 100f)));
		Assert.Equal(CustomCursor.PickUp, Over<Egg>(new Vector3(102f, 0f, 100f)));
		// With the egg in hand, the hovered splitter shows SeparateEgg.
		Assert.Equal(CustomCursor.SeparateEgg, Over<YolkSplitter>(new Vector3(104f, 0f, 100f), null, Object.FindObjectOfType<Egg>()));
	}

	[Fact]
	public void ShelterKitchenCursors()
	{
		TestGame.Start();
		GameManager.Me.StartShelter("shelter", false, true);
		TestGame.RunUntil(() => GameManager.DuringGame);
		Assert.Equal(CustomCursor.ShelterClock, Over<ShelterClock>(new Vector3(100f, 0f, 100f)));
		Assert.Equal(CustomCursor.ShelterMapCant, Over<ShelterWorldMap>(new Vector3(102f, 0f, 100f)));
		Seedling seedling = TestGame.Place<Seedling>("Seedling", new Vector3(9f, 0f, 9f));
		// The pot is set to accept a seedling and a placed seedling is held, giving the planting
		// cursor.
		Assert.Equal(CustomCursor.ShelterFarmPlant, Over<PlantPot>(new Vector3(104f, 0f, 100f), p => p.CanPlaceSeedling = true, seedling));
	}
}
