/*
 * Stand-in of the engine's box check: whether any collider of the layers overlaps the box
 * (rotation ignored), trigger colliders counted or not as asked.
 */
using System.Linq;

namespace UnityEngine
{
	public enum QueryTriggerInteraction
	{
		UseGlobal,
		Ignore,
		Collide
	}

	public static partial class Physics
	{
		public static bool CheckBox(Vector3 center, Vector3 halfExtents, Quaternion orientation, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{
			return OverlapBox(center, halfExtents, orientation, layerMask).Any(collider => queryTriggerInteraction != QueryTriggerInteraction.Ignore || !collider.isTrigger);
		}
	}
}
