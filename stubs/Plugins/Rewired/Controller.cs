/*
 * Stand-in for the Rewired input plug-in: the controllers. The keyboard and the mouse read
 * UnityEngine.Input; a joystick reads the values that the host or a test sets through the
 * stand-in-only JoystickState. Once a frame ReInput polls each controller for its element values and
 * whether an element became active since the previous poll: a key or button newly held, the mouse
 * moved or its wheel turned, a joystick element changed to a non-zero value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Rewired
{
	public abstract class Controller
	{
		public int id { get; }
		public string name { get; }
		public ControllerType type { get; }
		public Guid hardwareTypeGuid { get; }
		internal bool isConnected = true;

		internal Controller(int id, string name, ControllerType type, Guid hardwareTypeGuid)
		{
			this.id = id;
			this.name = name;
			this.type = type;
			this.hardwareTypeGuid = hardwareTypeGuid;
		}

		internal abstract bool Poll();

		internal abstract float ReadElement(ActionElementMap elementMap);
	}

	public abstract class ControllerWithAxes : Controller
	{
		internal ControllerWithAxes(int id, string name, ControllerType type, Guid hardwareTypeGuid) : base(id, name, type, hardwareTypeGuid) { }
	}

	public sealed class Keyboard : Controller
	{
		private static readonly KeyCode[] keys = Enum.GetValues<KeyCode>().Where(k => k != KeyCode.None && k < KeyCode.Mouse0).ToArray();
		private readonly HashSet<KeyCode> held = new HashSet<KeyCode>();

		internal Keyboard() : base(0, "Keyboard", ControllerType.Keyboard, Guid.Empty) { }

		internal override bool Poll()
		{
			bool active = false;
			foreach (KeyCode key in keys)
			{
				if (Input.GetKey(key))
				{
					active |= Input.GetKeyDown(key) || !held.Contains(key);
					held.Add(key);
				}
				else
				{
					held.Remove(key);
				}
			}
			return active;
		}

		internal override float ReadElement(ActionElementMap elementMap) => Input.GetKey((KeyCode)elementMap.elementId) ? 1f : 0f;
	}

	public sealed class Mouse : ControllerWithAxes
	{
		private readonly bool[] held = new bool[7];
		private Vector3 lastPosition;
		private bool polled;
		private Vector2 delta;

		internal Mouse() : base(0, "Mouse", ControllerType.Mouse, Guid.Empty) { }

		internal override bool Poll()
		{
			Vector3 position = Input.mousePosition;
			delta = polled ? (Vector2)(position - lastPosition) : Vector2.zero;
			lastPosition = position;
			polled = true;
			bool active = delta.x != 0f || delta.y != 0f || Input.mouseScrollDelta.x != 0f || Input.mouseScrollDelta.y != 0f;
			for (int button = 0; button < held.Length; button++)
			{
				bool pressed = Input.GetMouseButton(button);
				active |= pressed && (Input.GetMouseButtonDown(button) || !held[button]);
				held[button] = pressed;
			}
			return active;
		}

		/// <summary>
		/// Mouse Horizontal/Vertical are the pointer's movement in pixels since the previous frame;
		/// the wheels are UnityEngine.Input.mouseScrollDelta.
		/// </summary>
		internal override float ReadElement(ActionElementMap elementMap)
		{
			switch (elementMap.elementId)
			{
				case 0: return delta.x;
				case 1: return delta.y;
				case 2: return Input.mouseScrollDelta.y;
				case 3: return Input.mouseScrollDelta.x;
				default: return Input.GetMouseButton(elementMap.elementId - ActionElementMap.FirstMouseButton) ? 1f : 0f;
			}
		}
	}

	public sealed class Joystick : ControllerWithAxes
	{
		/// <summary>
		/// A value set between frames counts from the next frame on, as UnityEngine.Input does.
		/// </summary>
		private sealed class Element
		{
			public float value;
			public float pending;
			public int pendingFrame = int.MinValue;

			public float ValueAt(int frame) => frame >= pendingFrame ? pending : value;

			public void Set(float newValue)
			{
				int frame = Time.frameCount;
				if (frame >= pendingFrame)
					value = pending;
				pending = newValue;
				pendingFrame = frame + 1;
			}
		}

		private readonly Dictionary<string, Element> elements = new Dictionary<string, Element>();
		private readonly Dictionary<string, float> polled = new Dictionary<string, float>();

		internal Joystick(int id, string name, Guid hardwareTypeGuid) : base(id, name, ControllerType.Joystick, hardwareTypeGuid) { }

		internal void Set(string elementName, float value)
		{
			if (!elements.TryGetValue(elementName, out Element element))
				elements[elementName] = element = new Element();
			element.Set(value);
		}

		internal override bool Poll()
		{
			int frame = Time.frameCount;
			bool active = false;
			foreach (KeyValuePair<string, Element> pair in elements)
			{
				float value = pair.Value.ValueAt(frame);
				polled.TryGetValue(pair.Key, out float last);
				active |= value != 0f && value != last;
				polled[pair.Key] = value;
			}
			return active;
		}

		internal override float ReadElement(ActionElementMap elementMap) => elements.TryGetValue(elementMap.elementIdentifierName, out Element element) ? element.ValueAt(Time.frameCount) : 0f;
	}

	/// <summary>
	/// Stand-in only: connects and disconnects joysticks and sets their buttons and axes, by the
	/// element names that the joystick maps use ("A", "Left Stick X", ...). Axis values are clamped
	/// to [-1, 1]. A connected joystick belongs to player 0 and takes the lowest free id; it gets the
	/// plug-in's default maps of its hardware (here the game's XML maps in Assets/Bundles/input: the
	/// DualShock 4's own, the gamepad template's for any other), and then its maps saved by the user
	/// data store.
	/// </summary>
	public static class JoystickState
	{
		private static readonly Guid dualShock4 = new Guid("cd9718bf-a87a-44bc-8716-60a0def28a9f");

		public static Joystick Connect(string name, Guid hardwareTypeGuid)
		{
			int id = 0;
			while (ReInput.joysticks.Any(j => j.id == id))
				id++;
			Joystick joystick = new Joystick(id, name, hardwareTypeGuid);
			ReInput.joysticks.Add(joystick);
			string mapFile = System.IO.Path.Combine(Application.dataPath, "Bundles", "input", hardwareTypeGuid == dualShock4 ? "DualshockJoystickMap.xml" : "DefaultJoystickMap.xml");
			foreach (ControllerMap map in ControllerMap.FromXml(System.IO.File.ReadAllText(mapFile), joystick))
				ReInput.players.GetPlayer(0).controllers.maps.AddMap(joystick, map);
			ReInput.userDataStore.Load(joystick);
			return joystick;
		}

		/// <summary>
		/// Removes the joystick with its maps; it is no longer the last active controller.
		/// </summary>
		public static void Disconnect(Joystick joystick)
		{
			if (!ReInput.joysticks.Remove(joystick))
				return;
			joystick.isConnected = false;
			ReInput.players.GetPlayer(0).controllers.maps.RemoveMaps(joystick);
			ReInput.activationOrder.Remove(joystick);
		}

		public static void SetButton(Joystick joystick, string elementName, bool held) => joystick.Set(elementName, held ? 1f : 0f);

		public static void SetAxis(Joystick joystick, string elementName, float value) => joystick.Set(elementName, Mathf.Clamp(value, -1f, 1f));

		/// <summary>
		/// Disconnects every joystick and puts Rewired back to its starting state: player 0 without
		/// maps, default input behavior, no last active controller.
		/// </summary>
		public static void Reset()
		{
			foreach (Joystick joystick in ReInput.joysticks)
				joystick.isConnected = false;
			ReInput.Reset();
		}
	}
}
