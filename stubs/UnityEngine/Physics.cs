/*
 * Stand-in for the engine's physics: colliders are world-space boxes taken from their transforms,
 * ray casts are computed against them, and each frame the loop sends trigger enter, stay and exit
 * messages for triggers whose bounds start, keep or stop overlapping another collider, with a
 * Rigidbody on one side, and collision enter messages when two solid colliders, with a Rigidbody on
 * one side, start to overlap. A Rigidbody keeps its fields and, unless kinematic, moves by its velocity each frame before
 * the overlaps are found; pairs can be told to ignore each other; there is no gravity or collision response.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		[SerializeField] private bool m_IsTrigger;

		public bool isTrigger { get => m_IsTrigger; set => m_IsTrigger = value; }
		public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();

		public Bounds bounds
		{
			get
			{
				Vector3[] corners = WorldCorners().ToArray();
				Bounds result = new Bounds(corners[0], Vector3.zero);
				foreach (Vector3 corner in corners)
					result.Encapsulate(corner);
				return result;
			}
		}

		internal virtual IEnumerable<Vector3> WorldCorners() { yield return transform.position; }

		internal virtual bool Raycast(Vector3 origin, Vector3 direction, out float distance)
		{
			distance = 0f;
			return false;
		}
	}

	public class BoxCollider : Collider
	{
		[SerializeField] private Vector3 m_Center = Vector3.zero;
		[SerializeField] private Vector3 m_Size = Vector3.one;

		public Vector3 center { get => m_Center; set => m_Center = value; }
		public Vector3 size { get => m_Size; set => m_Size = value; }

		internal override IEnumerable<Vector3> WorldCorners()
		{
			Vector3 half = m_Size * 0.5f;
			for (int i = 0; i < 8; i++)
				yield return transform.TransformPoint(m_Center + new Vector3((i & 1) == 0 ? -half.x : half.x, (i & 2) == 0 ? -half.y : half.y, (i & 4) == 0 ? -half.z : half.z));
		}

		/// <summary>
		/// Slab test in the box's local space; the distance is measured back in world space.
		/// </summary>
		internal override bool Raycast(Vector3 origin, Vector3 direction, out float distance)
		{
			distance = 0f;
			Vector3 localOrigin = transform.InverseTransformPoint(origin);
			Vector3 localDirection = transform.InverseTransformPoint(origin + direction) - localOrigin;
			Vector3 min = m_Center - m_Size * 0.5f, max = m_Center + m_Size * 0.5f;
			float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
			for (int axis = 0; axis < 3; axis++)
			{
				if (Math.Abs(localDirection[axis]) < 1e-9f)
				{
					if (localOrigin[axis] < min[axis] || localOrigin[axis] > max[axis])
						return false;
					continue;
				}
				float t1 = (min[axis] - localOrigin[axis]) / localDirection[axis];
				float t2 = (max[axis] - localOrigin[axis]) / localDirection[axis];
				enter = Math.Max(enter, Math.Min(t1, t2));
				exit = Math.Min(exit, Math.Max(t1, t2));
			}
			if (exit < Math.Max(enter, 0f))
				return false;
			distance = Math.Max(enter, 0f) * direction.magnitude;
			return true;
		}
	}

	public partial class Rigidbody : Component
	{
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;
		public Vector3 velocity { get; set; }
		public RigidbodyConstraints constraints { get; set; }

		public void AddForce(Vector3 force) => velocity += force;

		/// <summary>
		/// A body sleeps while it does not move.
		/// </summary>
		public bool IsSleeping() => velocity == Vector3.zero;
	}

	public class SphereCollider : Collider
	{
		[SerializeField] private Vector3 m_Center = Vector3.zero;
		[SerializeField] private float m_Radius = 0.5f;

		public Vector3 center { get => m_Center; set => m_Center = value; }
		public float radius { get => m_Radius; set => m_Radius = value; }

		internal override IEnumerable<Vector3> WorldCorners()
		{
			Vector3 world = transform.TransformPoint(m_Center);
			float scaled = m_Radius * Mathf.Max(Mathf.Abs(transform.lossyScale.x), Mathf.Abs(transform.lossyScale.y), Mathf.Abs(transform.lossyScale.z));
			yield return world - Vector3.one * scaled;
			yield return world + Vector3.one * scaled;
		}
	}

	public class MeshCollider : Collider { }

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
		public Transform transform => collider?.transform;
	}

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0,
		FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
		FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	public static partial class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);

		public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

		internal static IEnumerable<Collider> ActiveColliders(int layerMask)
		{
			return EngineLoop.SceneObjects.Where(go => go.activeInHierarchy && (layerMask & (1 << go.layer)) != 0)
				.SelectMany(go => go.GetComponents<Collider>())
				.Where(c => c.enabled);
		}

		/// <summary>
		/// Every collider the ray meets within maxDistance, in no particular order.
		/// </summary>
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			Vector3 unit = direction.normalized;
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider collider in ActiveColliders(layerMask))
			{
				if (collider.Raycast(origin, unit, out float distance) && distance <= maxDistance)
					hits.Add(new RaycastHit { collider = collider, distance = distance, point = origin + unit * distance });
			}
			return hits.ToArray();
		}

		private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		private static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();

		/// <summary>
		/// The two colliders no longer touch each other for collision and trigger messages.
		/// </summary>
		public static void IgnoreCollision(Collider a, Collider b)
		{
			ignored.Add((a, b));
			ignored.Add((b, a));
		}

		/// <summary>
		/// The nearest collider the ray meets within maxDistance.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit[] hits = RaycastAll(ray.origin, ray.direction, maxDistance, layerMask);
			hitInfo = hits.OrderBy(hit => hit.distance).FirstOrDefault();
			return hits.Length > 0;
		}

		/// <summary>
		/// The colliders whose bounds overlap the box, ignoring its rotation.
		/// </summary>
		public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation, int layerMask = ~0)
		{
			Bounds box = new Bounds(center, halfExtents * 2f);
			return ActiveColliders(layerMask).Where(collider => collider.bounds.Intersects(box)).ToArray();
		}

		internal static void Simulate()
		{
			foreach (Rigidbody body in EngineLoop.SceneObjects.Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<Rigidbody>()).Where(body => !body.isKinematic).ToList())
				body.transform.position += body.velocity * Time.deltaTime;
			List<Collider> colliders = ActiveColliders(~0).ToList();
			HashSet<(Collider, Collider)> current = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if (a.gameObject != b.gameObject && !ignored.Contains((a, b)) && (a.attachedRigidbody != null || b.attachedRigidbody != null) && a.bounds.Intersects(b.bounds))
						current.Add((a, b));
				}
			}
			HashSet<(Collider, Collider)> previous = touching;
			touching = current;
			foreach ((Collider a, Collider b) in current.Where(pair => pair.Item1.isTrigger || pair.Item2.isTrigger))
				SendTrigger(a, b, previous.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach ((Collider a, Collider b) in current.Where(pair => !pair.Item1.isTrigger && !pair.Item2.isTrigger && !previous.Contains(pair) && pair.Item1.attachedRigidbody != pair.Item2.attachedRigidbody))
				SendCollision(a, b);
			foreach ((Collider a, Collider b) in previous.Where(pair => !current.Contains(pair) && pair.Item1 && pair.Item2 && pair.Item1.enabled && pair.Item2.enabled && (pair.Item1.isTrigger || pair.Item2.isTrigger)))
				SendTrigger(a, b, "OnTriggerExit");
		}

		private static void SendTrigger(Collider a, Collider b, string message)
		{
			foreach (MonoBehaviour behaviour in a.GetComponents<MonoBehaviour>())
				Lifecycle.Send(behaviour, message, b);
			foreach (MonoBehaviour behaviour in b.GetComponents<MonoBehaviour>())
				Lifecycle.Send(behaviour, message, a);
		}

		private static void SendCollision(Collider a, Collider b)
		{
			foreach (MonoBehaviour behaviour in a.GetComponents<MonoBehaviour>())
				Lifecycle.Send(behaviour, "OnCollisionEnter", new Collision(b));
			foreach (MonoBehaviour behaviour in b.GetComponents<MonoBehaviour>())
				Lifecycle.Send(behaviour, "OnCollisionEnter", new Collision(a));
		}

		internal static void Reset()
		{
			touching.Clear();
			ignored.Clear();
		}
	}
}
