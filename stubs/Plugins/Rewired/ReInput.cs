/*
 * Stand-in for the Rewired input plug-in: ReInput, its entry point. It holds player 0, the keyboard,
 * the mouse and the connected joysticks, the layouts of each controller type and the user data store.
 * Rewired's per-frame update runs lazily: the first query in a frame (Time.frameCount) polls every
 * controller once, moves the last active controller and works out every action of player 0.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Rewired
{
	public static class ReInput
	{
		internal static Keyboard keyboard;
		internal static Mouse mouse;
		internal static List<Joystick> joysticks;
		internal static List<Controller> activationOrder;
		private static Player player;
		private static int updatedFrame;

		public static PlayerHelper players { get; } = new PlayerHelper();
		public static MappingHelper mapping { get; } = new MappingHelper();
		public static UserDataStore userDataStore { get; } = new UserDataStore();

		static ReInput()
		{
			Reset();
		}

		internal static IEnumerable<Controller> Controllers => new Controller[] { keyboard, mouse }.Concat(joysticks);

		internal static void Reset()
		{
			keyboard = new Keyboard();
			mouse = new Mouse();
			joysticks = new List<Joystick>();
			activationOrder = new List<Controller>();
			player = new Player(0);
			updatedFrame = -1;
		}

		internal static void Update()
		{
			int frame = Time.frameCount;
			if (frame == updatedFrame)
				return;
			updatedFrame = frame;
			foreach (Controller controller in Controllers.ToList())
			{
				if (controller.Poll())
				{
					activationOrder.Remove(controller);
					activationOrder.Add(controller);
				}
			}
			player.Update();
		}

		public sealed class PlayerHelper
		{
			internal PlayerHelper() { }

			public Player GetPlayer(int playerId) => playerId == player.id ? player : null;
		}

		/// <summary>
		/// Keyboard layouts are "Default" (0) and "QWERTY" (1); the other controller types have the
		/// "Default" layout only.
		/// </summary>
		public sealed class MappingHelper
		{
			private readonly Dictionary<ControllerType, InputLayout[]> layouts = new Dictionary<ControllerType, InputLayout[]>
			{
				{ ControllerType.Keyboard, new[] { new InputLayout(0, "Default"), new InputLayout(1, "QWERTY") } },
				{ ControllerType.Mouse, new[] { new InputLayout(0, "Default") } },
				{ ControllerType.Joystick, new[] { new InputLayout(0, "Default") } },
				{ ControllerType.Custom, new[] { new InputLayout(0, "Default") } }
			};

			internal MappingHelper() { }

			public IEnumerable<InputLayout> KeyboardLayouts => layouts[ControllerType.Keyboard];

			public InputLayout GetLayout(ControllerType controllerType, int id) => layouts[controllerType].FirstOrDefault(l => l.id == id);

			public InputLayout GetLayout(ControllerType controllerType, string name) => layouts[controllerType].FirstOrDefault(l => l.name == name);
		}
	}

	public sealed class InputLayout
	{
		public int id { get; }
		public string name { get; }

		internal InputLayout(int id, string name)
		{
			this.id = id;
			this.name = name;
		}
	}

	/// <summary>
	/// Keeps player 0's controller maps in PlayerPrefs, one entry per controller (a joystick by its
	/// hardware type), written as the maps' XML. A joystick's saved maps are also loaded when it
	/// connects.
	/// </summary>
	public sealed class UserDataStore
	{
		internal UserDataStore() { }

		private static string Key(Controller controller)
		{
			string key = "RewiredUserData|Player0|" + controller.type;
			if (controller.type == ControllerType.Joystick)
				key += "|" + controller.hardwareTypeGuid;
			return key + "|Maps";
		}

		public void Save()
		{
			Player player = ReInput.players.GetPlayer(0);
			foreach (Controller controller in ReInput.Controllers)
				PlayerPrefs.SetString(Key(controller), ControllerMap.ToXmlString(player.controllers.maps.GetMaps(controller)));
			PlayerPrefs.Save();
		}

		public void Load()
		{
			foreach (Controller controller in ReInput.Controllers)
				Load(controller);
		}

		internal void Load(Controller controller)
		{
			string key = Key(controller);
			if (!PlayerPrefs.HasKey(key))
				return;
			List<ControllerMap> maps = ControllerMap.FromXml(PlayerPrefs.GetString(key), controller);
			if (maps == null)
			{
				Debug.LogError("Rewired: saved maps of " + controller.name + " could not be read");
				return;
			}
			Player.ControllerHelper.MapHelper mapHelper = ReInput.players.GetPlayer(0).controllers.maps;
			mapHelper.RemoveMaps(controller);
			foreach (ControllerMap map in maps)
				mapHelper.AddMap(controller, map);
		}
	}
}
