/*
 * Stand-in for the engine's UI: selectables and buttons with their navigation and click event, and
 * text and images. They hold their values and invoke their listeners; nothing is drawn.
 * EventSystem.current is the live event system, created when there is none; it keeps the selected
 * object and submits it when the Return key goes down, as the engine's input module does.
 */
using UnityEngine.Events;
using UnityEngine.EventSystems;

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

	public class Selectable : UIBehaviour
	{
		public Navigation navigation { get; set; }
		public bool interactable { get; set; } = true;
	}

	public class Button : Selectable, ISubmitHandler
	{
		[System.Serializable]
		public class ButtonClickedEvent : UnityEvent { }

		[SerializeField] private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick { get => m_OnClick; set => m_OnClick = value; }

		public void OnSubmit(BaseEventData eventData)
		{
			if (isActiveAndEnabled && interactable)
				onClick.Invoke();
		}
	}

	public class Image : Behaviour
	{
		public RectTransform rectTransform => transform as RectTransform;

		private float fill = 1f;

		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
		public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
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

		private void Update()
		{
			if (Input.GetKeyDown(KeyCode.Return) && currentSelectedGameObject != null && currentSelectedGameObject.activeInHierarchy)
			{
				foreach (ISubmitHandler handler in currentSelectedGameObject.GetComponents<ISubmitHandler>())
					handler.OnSubmit(new BaseEventData(this));
			}
		}
	}

	public interface IEventSystemHandler { }

	public interface ISubmitHandler : IEventSystemHandler
	{
		void OnSubmit(BaseEventData eventData);
	}

	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem) { currentInputModule = eventSystem; }

		public EventSystem currentInputModule { get; }
	}
}
