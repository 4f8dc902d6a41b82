/*
 * Stand-in for the TextMeshPro plug-in's dropdown: it holds its options, the chosen value (kept
 * within the options, listeners told of a change), its caption text and whether its list is shown;
 * nothing is drawn.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
	public class TMP_Dropdown : Selectable
	{
		public class OptionData
		{
			public string text;
			public Sprite image;
		}

		public class DropdownEvent : UnityEvent<int> { }

		private int current;

		public List<OptionData> options { get; } = new List<OptionData>();
		public DropdownEvent onValueChanged { get; } = new DropdownEvent();
		public TMP_Text captionText;
		public bool IsExpanded { get; private set; }

		public int value
		{
			get => current;
			set
			{
				int clamped = Mathf.Clamp(value, 0, Mathf.Max(options.Count - 1, 0));
				if (current == clamped)
					return;
				current = clamped;
				if (captionText != null)
					captionText.text = options[clamped].text;
				onValueChanged.Invoke(clamped);
			}
		}

		public void Show() => IsExpanded = true;

		public void Hide() => IsExpanded = false;
	}
}
