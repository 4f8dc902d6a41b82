/*
 * Stand-in for more of the engine's UI: the base of UI components with its overridable messages,
 * the canvas group (alpha, interactable, blocks raycasts), the graphic raycaster, and the layout
 * rebuilder, which has nothing to lay out since nothing is drawn.
 */
namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour
	{
		protected virtual void Awake() { }
		protected virtual void OnDestroy() { }
	}
}

namespace UnityEngine
{
	public class CanvasGroup : Behaviour
	{
		public float alpha { get; set; } = 1f;
		public bool interactable { get; set; } = true;
		public bool blocksRaycasts { get; set; } = true;
	}
}

namespace UnityEngine.UI
{
	public class GraphicRaycaster : Behaviour { }

	public static class LayoutRebuilder
	{
		public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
	}
}
