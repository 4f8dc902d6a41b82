/*
 * Stand-in for the TextMeshPro plug-in's input field: it holds its text and tells its listeners when
 * the text changes; its select event and focus flag are kept for whoever sets them.
 */
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
	public class TMP_InputField : Selectable
	{
		public class TextChangedEvent : UnityEvent<string> { }

		private string value = "";

		public TextChangedEvent onValueChanged { get; } = new TextChangedEvent();
		public TextChangedEvent onSelect { get; } = new TextChangedEvent();
		public bool isFocused { get; set; }

		public string text
		{
			get => value;
			set
			{
				if (this.value == value)
					return;
				this.value = value;
				onValueChanged.Invoke(value);
			}
		}
	}
}
