/*
 * Stand-in for the TextMeshPro plug-in's interface text: it holds its text, font size and colour;
 * nothing is drawn.
 */
using UnityEngine;

namespace TMPro
{
	public class TMP_Text : MonoBehaviour
	{
		public string text;
		public float fontSize = 36f;
		public Color color = Color.white;

		public void SetText(string value) => text = value;
	}

	public class TextMeshProUGUI : TMP_Text { }
}
