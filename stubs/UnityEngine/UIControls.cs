/*
 * Stand-in for more of the engine's UI: the scrollbar, which holds its value, and the outline
 * effect, which only keeps whether it is enabled. Nothing is drawn.
 */
namespace UnityEngine.UI
{
	public class Scrollbar : Selectable
	{
		private float position;

		public float value { get => position; set => position = Mathf.Clamp01(value); }
	}

	public class Outline : Behaviour { }
}
