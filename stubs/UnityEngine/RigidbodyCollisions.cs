/*
 * Stand-in of the engine's rigidbody collision switch: kept, nothing is simulated.
 */
namespace UnityEngine
{
	public partial class Rigidbody
	{
		public bool detectCollisions { get; set; } = true;
	}
}
