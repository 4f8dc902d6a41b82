/*
 * Stand-in for the engine's Bounds: an axis-aligned box, written plainly from its documented
 * meaning.
 */
using System;

namespace UnityEngine
{
	[Serializable]
	public partial struct Bounds
	{
		public Vector3 center;
		public Vector3 extents;

		public Bounds(Vector3 center, Vector3 size)
		{
			this.center = center;
			extents = size * 0.5f;
		}

		public Vector3 size { get => extents * 2f; set => extents = value * 0.5f; }
		public Vector3 min => center - extents;
		public Vector3 max => center + extents;

		public bool Contains(Vector3 point) => point.x >= min.x && point.x <= max.x && point.y >= min.y && point.y <= max.y && point.z >= min.z && point.z <= max.z;

		public bool Intersects(Bounds other) => min.x <= other.max.x && max.x >= other.min.x && min.y <= other.max.y && max.y >= other.min.y && min.z <= other.max.z && max.z >= other.min.z;

		public void Encapsulate(Vector3 point)
		{
			Vector3 newMin = Vector3.Min(min, point), newMax = Vector3.Max(max, point);
			center = (newMin + newMax) * 0.5f;
			extents = (newMax - newMin) * 0.5f;
		}
	}
}
