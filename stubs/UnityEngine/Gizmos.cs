/*
 * Stand-in for the engine's Gizmos: editor drawing, which keeps the colour and draws nothing.
 */
namespace UnityEngine
{
	public static partial class Gizmos
	{
		public static Color color { get; set; } = Color.white;

		public static void DrawCube(Vector3 center, Vector3 size) { }
	}
}
