/*
 * Stand-in for the Rewired input plug-in: the player, its controllers and controller maps, and the
 * input behavior. Actions are known by name from the maps. Each frame an action's value is worked out
 * from the element maps of every enabled map of every connected controller: the largest positive and
 * the largest negative contribution are added, a button is pressed while any element contributes,
 * and down, up and timed presses compare with the previous update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Rewired
{
	public class Player
	{
		private sealed class ActionState
		{
			public float value;
			public float rawValue;
			public bool button;
			public bool down;
			public bool up;
			public float pressStart;
			public float time;
			public float previousTime;
		}

		private static readonly ActionState unknownAction = new ActionState();
		private readonly Dictionary<string, ActionState> actions = new Dictionary<string, ActionState>();

		public int id { get; }
		public ControllerHelper controllers { get; }

		internal Player(int id)
		{
			this.id = id;
			controllers = new ControllerHelper();
		}

		private ActionState State(string actionName)
		{
			ReInput.Update();
			return actionName != null && actions.TryGetValue(actionName, out ActionState state) ? state : unknownAction;
		}

		public bool GetButton(string actionName) => State(actionName).button;
		public bool GetButtonDown(string actionName) => State(actionName).down;
		public bool GetButtonUp(string actionName) => State(actionName).up;
		public float GetAxis(string actionName) => State(actionName).value;
		public float GetAxisRaw(string actionName) => State(actionName).rawValue;

		/// <summary>
		/// True only in the update in which the button has been held for time seconds (unscaled).
		/// The tolerance keeps float rounding of the summed frame times from pushing it a frame late.
		/// </summary>
		public bool GetButtonTimedPressDown(string actionName, float time)
		{
			const float tolerance = 1e-4f;
			ActionState state = State(actionName);
			return state.button && state.time - state.pressStart >= time - tolerance && (state.down || state.previousTime - state.pressStart < time - tolerance);
		}

		internal void Update()
		{
			InputBehavior behavior = controllers.maps.InputBehaviors[0];
			Dictionary<string, List<ActionElementMap>> bindings = controllers.maps.GetAllMaps()
				.Where(m => m.enabled)
				.SelectMany(m => m.elementMaps)
				.GroupBy(a => a.actionName)
				.ToDictionary(g => g.Key, g => g.ToList());
			foreach (string name in bindings.Keys.Where(n => !actions.ContainsKey(n)).ToList())
				actions[name] = new ActionState();

			float now = Time.unscaledTime;
			foreach (KeyValuePair<string, ActionState> pair in actions)
			{
				ActionState state = pair.Value;
				float positive = 0f, negative = 0f, rawPositive = 0f, rawNegative = 0f;
				if (bindings.TryGetValue(pair.Key, out List<ActionElementMap> elementMaps))
				{
					foreach (ActionElementMap elementMap in elementMaps)
					{
						float raw = elementMap.Contribution();
						float value = raw * elementMap.Sensitivity(behavior);
						if (elementMap.controllerMap.controllerType == ControllerType.Joystick && elementMap.elementType == ControllerElementType.Axis)
							value = Mathf.Clamp(value, -1f, 1f);
						rawPositive = Math.Max(rawPositive, raw);
						rawNegative = Math.Min(rawNegative, raw);
						positive = Math.Max(positive, value);
						negative = Math.Min(negative, value);
					}
				}
				bool wasPressed = state.button;
				state.value = positive + negative;
				state.rawValue = rawPositive + rawNegative;
				state.button = rawPositive != 0f || rawNegative != 0f;
				state.down = state.button && !wasPressed;
				state.up = !state.button && wasPressed;
				state.previousTime = state.time;
				state.time = now;
				if (state.down)
					state.pressStart = now;
			}
		}

		public sealed class ControllerHelper
		{
			public MapHelper maps { get; } = new MapHelper();

			internal ControllerHelper() { }

			public IEnumerable<Controller> Controllers => ReInput.Controllers.ToList();

			/// <summary>
			/// The controller whose element most recently became active; null before any has.
			/// </summary>
			public Controller GetLastActiveController()
			{
				ReInput.Update();
				return ReInput.activationOrder.LastOrDefault();
			}

			public T GetLastActiveController<T>() where T : Controller
			{
				ReInput.Update();
				return ReInput.activationOrder.OfType<T>().LastOrDefault();
			}

			/// <summary>
			/// The player's maps, each assigned to one controller. A map replaces the controller's
			/// map of the same category and layout.
			/// </summary>
			public sealed class MapHelper
			{
				private readonly List<ControllerMap> maps = new List<ControllerMap>();

				public IList<InputBehavior> InputBehaviors { get; } = new List<InputBehavior> { new InputBehavior(0, "Default") };

				internal MapHelper() { }

				private static Controller FindController(ControllerType controllerType, int controllerId) => ReInput.Controllers.FirstOrDefault(c => c.type == controllerType && c.id == controllerId);

				public IEnumerable<ControllerMap> GetAllMaps() => maps.ToList();

				public IEnumerable<ControllerMap> GetAllMaps(ControllerType controllerType) => GetAllMaps().Where(m => m.controllerType == controllerType).ToList();

				public IEnumerable<ControllerMap> GetMaps(Controller controller) => maps.Where(m => m.controller == controller).ToList();

				public IEnumerable<ControllerMap> GetMapsInCategory(ControllerType controllerType, int controllerId, int categoryId)
				{
					Controller controller = FindController(controllerType, controllerId);
					return maps.Where(m => m.controller == controller && m.categoryId == categoryId).ToList();
				}

				public IEnumerable<ControllerMap> GetMapsInCategory(ControllerType controllerType, int controllerId, string categoryName)
				{
					Controller controller = FindController(controllerType, controllerId);
					return maps.Where(m => m.controller == controller && m.categoryName == categoryName).ToList();
				}

				/// <summary>
				/// Reads one map, or several under a ControllerMaps root, from the XML and adds them
				/// to the controller of that type and id; false, adding nothing, when no such
				/// controller is connected or the XML does not fit it.
				/// </summary>
				public bool AddMapFromXml(ControllerType controllerType, int controllerId, string xmlString)
				{
					Controller controller = FindController(controllerType, controllerId);
					if (controller == null)
						return false;
					List<ControllerMap> loaded = ControllerMap.FromXml(xmlString, controller);
					if (loaded == null)
						return false;
					foreach (ControllerMap map in loaded)
						AddMap(controller, map);
					return true;
				}

				public void AddMap(Controller controller, ControllerMap map)
				{
					if (controller == null || map == null || !controller.isConnected || controller.type != map.controllerType)
						return;
					maps.RemoveAll(m => m.controller == controller && m.categoryId == map.categoryId && m.layoutId == map.layoutId);
					maps.Remove(map);
					map.controller = controller;
					maps.Add(map);
				}

				/// <summary>
				/// Removes the maps of that category and layout from every controller of the type.
				/// </summary>
				public bool RemoveMap(ControllerType controllerType, int categoryId, int layoutId)
				{
					return maps.RemoveAll(m => m.controllerType == controllerType && m.categoryId == categoryId && m.layoutId == layoutId) > 0;
				}

				/// <summary>
				/// Every stand-in map can be assigned by the user, so both values clear all maps.
				/// </summary>
				public void ClearAllMaps(bool userAssignableOnly)
				{
					maps.Clear();
				}

				internal void RemoveMaps(Controller controller)
				{
					maps.RemoveAll(m => m.controller == controller);
				}
			}
		}
	}

	/// <summary>
	/// Axis sensitivities applied by GetAxis (not GetAxisRaw): mouse X/Y, the mouse wheels, and
	/// joystick axes. Button elements are not scaled.
	/// </summary>
	public class InputBehavior
	{
		public int id { get; }
		public string name { get; }
		public float mouseXYAxisSensitivity { get; set; } = 1f;
		public float mouseOtherAxisSensitivity { get; set; } = 1f;
		public float joystickAxisSensitivity { get; set; } = 1f;
		public float customControllerAxisSensitivity { get; set; } = 1f;

		internal InputBehavior(int id, string name)
		{
			this.id = id;
			this.name = name;
		}
	}
}
