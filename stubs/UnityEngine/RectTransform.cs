/*
 * Stand-in for the engine's RectTransform: a Transform that keeps its anchored position.
 */
namespace UnityEngine
{
	public class RectTransform : Transform
	{
		[SerializeField] private Vector2 m_AnchoredPosition = Vector2.zero;

		public Vector2 anchoredPosition { get => m_AnchoredPosition; set => m_AnchoredPosition = value; }
	}
}
