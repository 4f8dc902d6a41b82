/*
 * Stand-in of the engine's bounds growing to hold another box.
 */
namespace UnityEngine
{
	public partial struct Bounds
	{
		public void Encapsulate(Bounds bounds)
		{
			Encapsulate(bounds.min);
			Encapsulate(bounds.max);
		}
	}
}
