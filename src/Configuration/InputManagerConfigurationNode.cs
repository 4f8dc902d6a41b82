/*
 * A designer-created asset holding the input settings that InputManagerConfiguration copies by
 * name: icon sets per device family, default and controller-specific maps as text assets with the
 * joystick GUIDs, the action-maps dictionary and the actions that show a custom icon.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Configuration
{
	public class InputManagerConfigurationNode : ScriptableObjectConfigurationNode
	{
		public List<InputIcons> KeyboardAndMouseIcons => keyboardAndMouseIcons;
		public List<InputIcons> XIcons => xIcons;
		public List<InputIcons> PsIcons => psIcons;
		public List<TextAsset> DefaultMouseMaps => defaultMouseMaps;
		public List<TextAsset> DefaultKeyboardMaps => defaultKeyboardMaps;
		public List<TextAsset> DefaultJoystickMaps => defaultJoystickMaps;
		public ActionsMapsDictionary ActionMapsAsset => actionMapsAsset;
		public List<TextAsset> XoneJoystickMaps => xoneJoystickMaps;
		public List<TextAsset> DualshockJoystickMaps => dualshockJoystickMaps;
		public string XOneJoystickGUID => xOneJoystickGUID;
		public string DualShockJoystickGUID => dualShockJoystickGUID;
		public List<CustomIconAction> CustomIconActions => customIconActions;

		[SerializeField]
		private List<InputIcons> keyboardAndMouseIcons = new List<InputIcons>();

		[SerializeField]
		private List<InputIcons> xIcons = new List<InputIcons>();

		[SerializeField]
		private List<InputIcons> psIcons = new List<InputIcons>();

		[SerializeField]
		private List<TextAsset> defaultMouseMaps = new List<TextAsset>();

		[SerializeField]
		private List<TextAsset> defaultKeyboardMaps = new List<TextAsset>();

		[SerializeField]
		private List<TextAsset> defaultJoystickMaps = new List<TextAsset>();

		[SerializeField]
		private ActionsMapsDictionary actionMapsAsset = null;

		[SerializeField]
		private List<TextAsset> xoneJoystickMaps = new List<TextAsset>();

		[SerializeField]
		private List<TextAsset> dualshockJoystickMaps = new List<TextAsset>();

		[SerializeField]
		private string xOneJoystickGUID = null;

		[SerializeField]
		private string dualShockJoystickGUID = null;

		[SerializeField]
		private List<CustomIconAction> customIconActions = new List<CustomIconAction>();

		/// <summary>
		/// An action whose hint shows the named icon of the icon set instead of its bound key.
		/// </summary>
		[Serializable]
		public class CustomIconAction
		{
			public string Action;
			public string Icon;
		}
	}
}
