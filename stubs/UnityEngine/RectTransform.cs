/*
 * Stand-in for the engine's RectTransform: a Transform that keeps its anchored position, its
 * upper anchor, its size delta and its corner offsets.
 */
namespace UnityEngine
{
	public class RectTransform : Transform
	{
		[SerializeField] private Vector2 m_AnchoredPosition = Vector2.zero;

		[SerializeField] private Vector2 m_AnchorMax = Vector2.one;

		[SerializeField] private Vector2 m_SizeDelta = Vector2.zero;

		public Vector2 anchoredPosition { get => m_AnchoredPosition; set => m_AnchoredPosition = value; }
		public Vector2 anchorMax { get => m_AnchorMax; set => m_AnchorMax = value; }
		public Vector2 sizeDelta { get => m_SizeDelta; set => m_SizeDelta = value; }
		public Vector2 offsetMin { get; set; }
		public Vector2 offsetMax { get; set; }
	}
}
