/*
 * Stand-in of the engine's gizmo lines: nothing is drawn.
 */
namespace UnityEngine
{
	public static partial class Gizmos
	{
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}
}
