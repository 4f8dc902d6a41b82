/*
 * Stand-in for the engine's mouse cursor: it only keeps whether it is visible.
 */
namespace UnityEngine
{
	public static class Cursor
	{
		public static bool visible { get; set; } = true;
	}
}
