/*
 * Checks kitchen fixtures driven by physics, triggers and frame updates: magnets on surfaces and
 * cells, a fluid container's fill mesh, a lamp tied to a switch, ambient light triggers and mouse
 * look. Objects built in code are kept inactive while private fields are set through TestGame.Set.
 * They are then activated so that their startup runs with those fields in place.
 */
using UnityEngine;
using Xunit;

public class FixturesTests
{
	[Fact]
	public void MagnetsStickToSurfacesAndACellHoldsOneFridgeMagnet()
	{
		TestGame.Career();
		MagneticSurface fridge = TestGame.Place<MagneticSurface>("Fridge", new Vector3(5f, 0f, 0f), true);
		Magnet magnet = TestGame.Place<Magnet>("Magnet", new Vector3(0f, 0f, 0f));
		magnet.gameObject.AddComponent<Rigidbody>();
		// Moved onto the fridge, the magnet is parented to it and made kinematic within one step.
		magnet.transform.position = fridge.transform.position;
		EngineLoop.Step(0.02f);
		Assert.Same(fridge.transform, magnet.transform.parent);
		Assert.True(magnet.GetComponent<Rigidbody>().isKinematic);

		// A cell ignores a plain magnet but takes a FridgeMagnet. It stays busy after the plain
		// magnet leaves and frees only when the souvenir is unparented and moved away.
		MagneticCell cell = TestGame.Place<MagneticCell>("Cell", new Vector3(10f, 0f, 0f), true);
		Magnet plain = TestGame.Place<Magnet>("Plain", new Vector3(10f, 0f, 0f));
		plain.gameObject.AddComponent<Rigidbody>();
		EngineLoop.Step(0.02f);
		Assert.Null(plain.transform.parent);
		Assert.False(cell.IsBusy());
		FridgeMagnet souvenir = TestGame.Place<FridgeMagnet>("Souvenir", new Vector3(10f, 0f, 0f));
		souvenir.gameObject.AddComponent<Rigidbody>();
		EngineLoop.Step(0.02f);
		Assert.Same(cell.transform, souvenir.transform.parent);
		Assert.True(cell.IsBusy());
		plain.transform.position = new Vector3(20f, 0f, 0f);
		EngineLoop.Step(0.02f);
		Assert.True(cell.IsBusy());
		souvenir.transform.SetParent(null);
		souvenir.transform.position = new Vector3(20f, 5f, 0f);
		EngineLoop.Step(0.02f);
		Assert.False(cell.IsBusy());
	}

	[Fact]
	public void FluidFillFollowsTheMassLeftAndHidesWhenEmpty()
	{
		TestGame.Career();
		GameObject carton = new GameObject("Milk");
		carton.SetActive(false);
		InfiniteFluidProductWithFill milk = carton.AddComponent<InfiniteFluidProductWithFill>();
		GameObject fill = new GameObject("Fill");
		fill.transform.localScale = new Vector3(2f, 1f, 3f);
		Transform full = new GameObject("Full").transform, empty = new GameObject("Empty").transform;
		full.position = new Vector3(0f, 1f, 0f);
		TestGame.Set(milk, "Fill", fill);
		TestGame.Set(milk, "changePosition", true);
		TestGame.Set(milk, "fillFullPosition", full);
		TestGame.Set(milk, "fillEmptyPosition", empty);
		// The mass at activation, 4, is the full reference for the fill.
		milk.Mass = 4f;
		carton.SetActive(true);
		EngineLoop.Step(0.02f);

		// With 2 of 4 left, the fill sits midway between Empty (origin) and Full (0, 1, 0), at (0,
		// 0.5, 0). Its y scale drops from 1 to 0.5 while x and z keep 2 and 3. At mass 0 the fill
		// object is deactivated.
		milk.Mass = 2f;
		milk.ChangeTransmissionRate();
		Assert.Equal(new Vector3(0f, 0.5f, 0f), fill.transform.position);
		Assert.Equal(new Vector3(2f, 0.5f, 3f), fill.transform.localScale);
		Assert.True(fill.activeSelf);
		milk.Mass = 0f;
		milk.ChangeTransmissionRate();
		Assert.False(fill.activeSelf);
	}

	[Fact]
	public void ALampFollowsItsSwitchAndAmbientLightBlendsTowardTheLastTrigger()
	{
		TestGame.Career();
		Switch button = TestGame.Place<Switch>("Switch", new Vector3(0f, 0f, 3f));
		GameObject lampObject = new GameObject("Lamp");
		lampObject.SetActive(false);
		Lamp lamp = lampObject.AddComponent<Lamp>();
		Light bulb = lampObject.AddComponent<Light>();
		bulb.intensity = 0f;
		MeshRenderer shade = lampObject.AddComponent<MeshRenderer>();
		shade.material = new Material();
		TestGame.Set(lamp, "lightToSwitch", bulb);
		TestGame.Set(lamp, "rendererWithEmissive", shade);
		TestGame.Set(lamp, "controller", button);
		lampObject.SetActive(true);
		// A Lamp with none of its fields set is stepped too, and the test passes only if that
		// doesn't throw.
		GameObject bare = new GameObject("BareLamp");
		bare.AddComponent<Lamp>();
		EngineLoop.Step(0.02f);

		// The emission turns white times 4 at once, while the light ramps up. It is between 0.4
		// and 0.6 after ten 0.025 s frames (0.25 s) and reaches 1 after twenty more. Switching off
		// sets black emission at once and brings the light to 0 within 30 frames.
		button.OnLeftClick();
		Assert.Equal(Color.white * 4f, shade.material.GetColor("_EmissionColor"));
		EngineLoop.RunFrames(10, 0.025f);
		Assert.InRange(bulb.intensity, 0.4f, 0.6f);
		EngineLoop.RunFrames(20, 0.025f);
		Assert.Equal(1f, bulb.intensity);
		button.OnLeftClick();
		Assert.Equal(Color.black, shade.material.GetColor("_EmissionColor"));
		EngineLoop.RunFrames(30, 0.025f);
		Assert.Equal(0f, bulb.intensity);

		RenderSettings.ambientSkyColor = Color.black;
		AmbientLightTrigger hall = TestGame.Place<AmbientLightTrigger>("Hall", new Vector3(0f, 0f, 2f), true);
		TestGame.Set(hall, "skyColor", Color.white);
		TestGame.Set(hall, "changeSeconds", 1f);
		TestGame.Set(hall, "changeCurveOverNormalizedTime", new AnimationCurve(new Keyframe(0f, 0f, 1f, 1f), new Keyframe(1f, 1f, 1f, 1f)));
		AmbientLightTrigger cellar = TestGame.Place<AmbientLightTrigger>("Cellar", new Vector3(0f, 0f, 4f), true);
		TestGame.Set(cellar, "skyColor", Color.blue);
		TestGame.Set(cellar, "changeSeconds", 0f);
		TestGame.Set(cellar, "changeCurveOverNormalizedTime", new AnimationCurve(new Keyframe(0f, 1f)));
		// Holds W until the player's collider bounds overlap the room's, then releases it and
		// steps once.
		void WalkInto(Component room)
		{
			InputState.SetKey(KeyCode.W, true);
			TestGame.RunUntil(() => Player.Me.GetComponent<Collider>().bounds.Intersects(room.GetComponent<Collider>().bounds));
			InputState.SetKey(KeyCode.W, false);
			EngineLoop.Step(0.02f);
		}
		WalkInto(hall);
		// The hall blends black to white over one second along a linear curve, so 25 frames of
		// 0.02 s (0.5 s) put red near 0.5. The cellar's zero-second change then sets blue,
		// replacing the hall's blend.
		EngineLoop.RunFrames(25, 0.02f);
		Assert.InRange(RenderSettings.ambientSkyColor.r, 0.4f, 0.6f);
		WalkInto(cellar);
		EngineLoop.RunFrames(60, 0.02f);
		Assert.Equal(Color.blue, RenderSettings.ambientSkyColor);

		// A mouse move of (100, 50) pixels turns the player to 20 degrees of yaw and pitches the
		// camera to 350, which is −10 degrees.
		InputState.mousePosition += new Vector3(100f, 50f, 0f);
		EngineLoop.Step(0.02f);
		Assert.Equal(20f, Player.Me.transform.eulerAngles.y, 2);
		Assert.Equal(350f, FpsCamera.Me.transform.localEulerAngles.x, 2);
	}
}
