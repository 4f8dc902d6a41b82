/*
 * Stand-in for the engine's UI: selectables and buttons with their navigation and click event, and
 * text. They hold their values and invoke their listeners; nothing is drawn. EventSystem.current is
 * the live event system, created when there is none, and keeps the selected object.
 */
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public struct Navigation
	{
		public enum Mode
		{
			None = 0,
			Horizontal = 1,
			Vertical = 2,
			Automatic = 3,
			Explicit = 4
		}

		public Mode mode { get; set; }
		public Selectable selectOnUp { get; set; }
		public Selectable selectOnDown { get; set; }
		public Selectable selectOnLeft { get; set; }
		public Selectable selectOnRight { get; set; }
	}

	public class Selectable : Behaviour
	{
		public Navigation navigation { get; set; }
		public bool interactable { get; set; } = true;
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
	}

	public class Text : Behaviour
	{
		[SerializeField] private string m_Text = "";

		public string text { get => m_Text; set => m_Text = value; }
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current
		{
			get
			{
				EventSystem live = Object.FindObjectOfType<EventSystem>();
				return live != null ? live : new GameObject("EventSystem").AddComponent<EventSystem>();
			}
		}

		public GameObject currentSelectedGameObject { get; private set; }

		public void SetSelectedGameObject(GameObject selected)
		{
			currentSelectedGameObject = selected;
		}
	}
}
