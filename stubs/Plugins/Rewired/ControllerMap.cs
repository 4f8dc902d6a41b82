/*
 * Stand-in for the Rewired input plug-in: controller maps and their action element maps, read from
 * and written to the game's plain XML map format:
 *   <ControllerMap>
 *     <controllerType>Keyboard</controllerType> <categoryId>2</categoryId>
 *     <categoryName>Default</categoryName> <layoutId>1</layoutId> <sourceMapId>0</sourceMapId>
 *     [<hardwareGuid>...</hardwareGuid>] <enabled>true</enabled>
 *     <ActionElementMap action="Horizontal Movement" element="A" [elementType="Axis|Button"]
 *       [axisRange="Full|Positive|Negative"] [contribution="Positive|Negative"] [invert="true"] />
 *   </ControllerMap>
 * Several maps may sit under one <ControllerMaps> root. A keyboard element names a KeyCode (spaces
 * ignored, e.g. "Left Shift"), a mouse element one of Rewired's mouse element names, and a joystick
 * element any name that JoystickState sets. Attributes at their default are left out when written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using UnityEngine;

namespace Rewired
{
	/// <summary>
	/// Maps are built only from XML by FromXml, and a document is read all or nothing: malformed
	/// XML, a map whose controller type or hardware GUID does not match the controller, or any
	/// invalid binding logs an error and gives null for the whole list.
	/// </summary>
	public enum AxisRange
	{
		Full = 0,
		Positive = 1,
		Negative = 2
	}

	public enum Pole
	{
		Positive = 0,
		Negative = 1
	}

	public enum ControllerElementType
	{
		Axis = 0,
		Button = 1
	}

	public class ControllerMap
	{
		internal readonly List<ActionElementMap> elementMaps = new List<ActionElementMap>();
		internal string categoryName;
		internal Guid hardwareGuid;

		public ControllerType controllerType { get; private set; }
		public int categoryId { get; private set; }
		public int layoutId { get; private set; }
		public int sourceMapId { get; private set; }
		public bool enabled { get; set; }
		public Controller controller { get; internal set; }

		private ControllerMap() { }

		public IEnumerable<ActionElementMap> ElementMapsWithAction(string actionName) => elementMaps.Where(a => a.actionName == actionName).ToList();

		public string ToXmlString() => ToXml().ToString();

		internal static string ToXmlString(IEnumerable<ControllerMap> maps) => new XElement("ControllerMaps", maps.Select(m => m.ToXml())).ToString();

		private XElement ToXml()
		{
			return new XElement("ControllerMap",
				new XElement("controllerType", controllerType),
				new XElement("categoryId", categoryId),
				new XElement("categoryName", categoryName),
				new XElement("layoutId", layoutId),
				new XElement("sourceMapId", sourceMapId),
				hardwareGuid != Guid.Empty ? new XElement("hardwareGuid", hardwareGuid) : null,
				new XElement("enabled", enabled),
				elementMaps.Select(a => a.ToXml()));
		}

		/// <summary>
		/// The maps of the XML for that controller, not yet assigned; null when the XML is malformed
		/// or does not fit the controller.
		/// </summary>
		internal static List<ControllerMap> FromXml(string xml, Controller controller)
		{
			XElement root;
			try
			{
				root = XDocument.Parse(xml).Root;
			}
			catch (XmlException e)
			{
				Debug.LogError("Rewired: map XML could not be read: " + e.Message);
				return null;
			}
			IEnumerable<XElement> mapElements = root.Name == "ControllerMaps" ? root.Elements("ControllerMap")
				: root.Name == "ControllerMap" ? new[] { root } : Enumerable.Empty<XElement>();
			List<ControllerMap> maps = new List<ControllerMap>();
			foreach (XElement mapElement in mapElements)
			{
				ControllerMap map = Read(mapElement, controller, out string error);
				if (map == null)
				{
					Debug.LogError("Rewired: map XML does not fit " + controller.name + ": " + error);
					return null;
				}
				maps.Add(map);
			}
			if (maps.Count == 0)
			{
				Debug.LogError("Rewired: map XML holds no ControllerMap");
				return null;
			}
			return maps;
		}

		private static ControllerMap Read(XElement element, Controller controller, out string error)
		{
			error = null;
			string type = (string)element.Element("controllerType");
			if (type != null && (!Enum.TryParse(type, out ControllerType parsedType) || parsedType != controller.type))
			{
				error = "controller type " + type;
				return null;
			}
			ControllerMap map = new ControllerMap { controllerType = controller.type, categoryName = (string)element.Element("categoryName") ?? "" };
			if (!ReadInt(element, "categoryId", out int category) || !ReadInt(element, "layoutId", out int layout) || !ReadInt(element, "sourceMapId", out int source))
			{
				error = "categoryId, layoutId or sourceMapId is not a number";
				return null;
			}
			map.categoryId = category;
			map.layoutId = layout;
			map.sourceMapId = source;
			string guid = (string)element.Element("hardwareGuid");
			if (guid != null && !Guid.TryParse(guid, out map.hardwareGuid))
			{
				error = "hardwareGuid " + guid;
				return null;
			}
			if (map.hardwareGuid != Guid.Empty && map.hardwareGuid != controller.hardwareTypeGuid)
			{
				error = "map of hardware " + map.hardwareGuid;
				return null;
			}
			string enabled = (string)element.Element("enabled");
			bool isEnabled = true;
			if (enabled != null && !bool.TryParse(enabled, out isEnabled))
			{
				error = "enabled " + enabled;
				return null;
			}
			map.enabled = isEnabled;
			foreach (XElement elementMap in element.Elements("ActionElementMap"))
			{
				ActionElementMap actionElementMap = ActionElementMap.Read(elementMap, controller.type, out error);
				if (actionElementMap == null)
					return null;
				actionElementMap.controllerMap = map;
				map.elementMaps.Add(actionElementMap);
			}
			return map;
		}

		private static bool ReadInt(XElement element, string name, out int value)
		{
			value = 0;
			string text = (string)element.Element(name);
			return text == null || int.TryParse(text, out value);
		}
	}

	/// <summary>
	/// Binds one controller element to one action.
	/// </summary>
	public class ActionElementMap
	{
		internal static readonly string[] MouseElements =
		{
			"Mouse Horizontal", "Mouse Vertical", "Mouse Wheel", "Mouse Wheel Horizontal",
			"Left Mouse Button", "Right Mouse Button", "Mouse Button 3", "Mouse Button 4", "Mouse Button 5", "Mouse Button 6", "Mouse Button 7"
		};
		internal const int FirstMouseButton = 4;

		internal string actionName;
		internal bool invert;
		internal int elementId;
		private ControllerElementType defaultElementType;

		/// <summary>
		/// In this stub the descriptive name is always the action's own name; in Rewired it is the
		/// descriptive name set for the action in the editor, which can differ from the name.
		/// </summary>
		public string actionDescriptiveName => actionName;
		public string elementIdentifierName { get; private set; }
		public ControllerElementType elementType { get; private set; }
		public AxisRange axisRange { get; private set; }
		public Pole axisContribution { get; private set; }
		public ControllerMap controllerMap { get; internal set; }

		private ActionElementMap() { }

		/// <summary>
		/// The element's part in the action: a pressed button gives 1, an axis its value (within its
		/// range); the negative pole turns a button or a half axis negative.
		/// </summary>
		internal float Contribution()
		{
			float value = controllerMap.controller.ReadElement(this);
			if (elementType == ControllerElementType.Button)
			{
				value = value != 0f ? 1f : 0f;
			}
			else
			{
				if (invert)
					value = -value;
				if (axisRange == AxisRange.Full)
					return value;
				value = axisRange == AxisRange.Positive ? Math.Max(value, 0f) : Math.Max(-value, 0f);
			}
			return axisContribution == Pole.Negative ? -value : value;
		}

		internal float Sensitivity(InputBehavior behavior)
		{
			if (elementType != ControllerElementType.Axis)
				return 1f;
			switch (controllerMap.controllerType)
			{
				case ControllerType.Mouse:
					return elementId < 2 ? behavior.mouseXYAxisSensitivity : behavior.mouseOtherAxisSensitivity;
				case ControllerType.Joystick:
					return behavior.joystickAxisSensitivity;
				case ControllerType.Custom:
					return behavior.customControllerAxisSensitivity;
				default:
					return 1f;
			}
		}

		internal XElement ToXml()
		{
			return new XElement("ActionElementMap",
				new XAttribute("action", actionName),
				new XAttribute("element", elementIdentifierName),
				elementType != defaultElementType ? new XAttribute("elementType", elementType) : null,
				axisRange != AxisRange.Full ? new XAttribute("axisRange", axisRange) : null,
				axisContribution != Pole.Positive ? new XAttribute("contribution", axisContribution) : null,
				invert ? new XAttribute("invert", "true") : null);
		}

		internal static ActionElementMap Read(XElement element, ControllerType controllerType, out string error)
		{
			error = null;
			ActionElementMap map = new ActionElementMap
			{
				actionName = (string)element.Attribute("action"),
				elementIdentifierName = (string)element.Attribute("element"),
				defaultElementType = ControllerElementType.Button
			};
			if (string.IsNullOrEmpty(map.actionName) || string.IsNullOrEmpty(map.elementIdentifierName))
			{
				error = "an ActionElementMap lacks its action or element";
				return null;
			}
			switch (controllerType)
			{
				case ControllerType.Keyboard:
					if (!Enum.TryParse(map.elementIdentifierName.Replace(" ", ""), true, out KeyCode key) || !Enum.IsDefined(key) || key == KeyCode.None || key >= KeyCode.Mouse0)
					{
						error = "no key " + map.elementIdentifierName;
						return null;
					}
					map.elementId = (int)key;
					break;
				case ControllerType.Mouse:
					map.elementId = Array.IndexOf(MouseElements, map.elementIdentifierName);
					if (map.elementId < 0)
					{
						error = "no mouse element " + map.elementIdentifierName;
						return null;
					}
					if (map.elementId < FirstMouseButton)
						map.defaultElementType = ControllerElementType.Axis;
					break;
			}
			map.elementType = map.defaultElementType;
			string elementType = (string)element.Attribute("elementType");
			string axisRange = (string)element.Attribute("axisRange");
			string contribution = (string)element.Attribute("contribution");
			string invert = (string)element.Attribute("invert");
			bool valid = true;
			if (elementType != null)
			{
				valid &= TryParseName(elementType, out ControllerElementType parsedType) && (controllerType == ControllerType.Joystick || parsedType == map.defaultElementType);
				map.elementType = parsedType;
			}
			if (axisRange != null)
			{
				valid &= TryParseName(axisRange, out AxisRange parsedRange);
				map.axisRange = parsedRange;
			}
			if (contribution != null)
			{
				valid &= TryParseName(contribution, out Pole parsedPole);
				map.axisContribution = parsedPole;
			}
			if (invert != null)
				valid &= bool.TryParse(invert, out map.invert);
			if (!valid)
			{
				error = "an attribute of the " + map.elementIdentifierName + " binding of " + map.actionName + " is not valid";
				return null;
			}
			return map;
		}

		private static bool TryParseName<T>(string text, out T value) where T : struct, Enum => Enum.TryParse(text, out value) && Enum.IsDefined(value);
	}
}
