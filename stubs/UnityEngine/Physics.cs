/*
 * Stand-in for the engine's physics: the gravity setting. No simulation runs.
 */
namespace UnityEngine
{
	public static class Physics
	{
		public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

		internal static void Simulate() { }
	}
}
