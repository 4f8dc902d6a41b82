/*
 * Stand-in for the engine's collision report, sent with OnCollisionEnter: the object whose collider
 * was hit.
 */
namespace UnityEngine
{
	public class Collision
	{
		public Collision(Collider other)
		{
			collider = other;
		}

		public Collider collider { get; }
		public GameObject gameObject => collider.gameObject;
	}
}
