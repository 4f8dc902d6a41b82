/*
 * Holds input settings read from InputManagerConfigurationNode: icon sets per device family,
 * default mouse, keyboard and joystick maps as text assets, an action-maps dictionary,
 * controller-specific maps with their joystick GUID strings, and custom icon actions. Each
 * property is filled from the node member of the same name. Renaming one side without the other
 * leaves the property unset and logs an error.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Configuration
{
	[PropertyInitializeDefaultType(typeof(InputManagerConfigurationNode))]
	public class InputManagerConfiguration
	{
		[PropertyInitialize]
		public List<InputIcons> KeyboardAndMouseIcons { get; private set; }

		[PropertyInitialize]
		public List<InputIcons> XIcons { get; private set; }

		[PropertyInitialize]
		public List<InputIcons> PsIcons { get; private set; }

		[PropertyInitialize]
		public List<TextAsset> DefaultMouseMaps { get; private set; }

		[PropertyInitialize]
		public List<TextAsset> DefaultKeyboardMaps { get; private set; }

		[PropertyInitialize]
		public List<TextAsset> DefaultJoystickMaps { get; private set; }

		[PropertyInitialize]
		public ActionsMapsDictionary ActionMapsAsset { get; private set; }

		[PropertyInitialize]
		public List<TextAsset> XoneJoystickMaps { get; private set; }

		[PropertyInitialize]
		public List<TextAsset> DualshockJoystickMaps { get; private set; }

		[PropertyInitialize]
		public string XOneJoystickGUID { get; private set; }

		[PropertyInitialize]
		public string DualShockJoystickGUID { get; private set; }

		[PropertyInitialize]
		public List<InputManagerConfigurationNode.CustomIconAction> CustomIconActions { get; private set; }
	}
}
