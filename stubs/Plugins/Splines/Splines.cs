/*
 * Stand-in for the splines plug-in: a spline computer is the line through its points, in world
 * space, and a follower moves its object along its spline from the start at its follow speed, in
 * units a second, as the loop advances, while follow is on, and stops at the end.
 */
using System.Linq;
using UnityEngine;

namespace Dreamteck.Splines
{
	public struct SplinePoint
	{
		public Vector3 position;

		public SplinePoint(Vector3 position)
		{
			this.position = position;
		}
	}

	public class SplineComputer : MonoBehaviour
	{
		public enum Space { World, Local }

		private Vector3[] points = new Vector3[0];

		public Vector3[] Points { get; private set; } = new Vector3[0];

		public void SetPoints(SplinePoint[] newPoints, Space space = Space.World)
		{
			points = newPoints.Select(p => space == Space.World ? p.position : transform.TransformPoint(p.position)).ToArray();
		}

		public void RebuildImmediate()
		{
			Points = points.ToArray();
		}

		public float CalculateLength()
		{
			float length = 0f;
			for (int i = 1; i < Points.Length; i++)
				length += Vector3.Distance(Points[i - 1], Points[i]);
			return length;
		}

		/// <summary>
		/// The point at the given distance along the line from its start.
		/// </summary>
		public Vector3 EvaluateAtDistance(float distance)
		{
			for (int i = 1; i < Points.Length; i++)
			{
				float segment = Vector3.Distance(Points[i - 1], Points[i]);
				if (distance <= segment)
					return Vector3.Lerp(Points[i - 1], Points[i], segment > 0f ? distance / segment : 1f);
				distance -= segment;
			}
			return Points.Length > 0 ? Points[Points.Length - 1] : Vector3.zero;
		}
	}

	public class SplineFollower : MonoBehaviour
	{
		public SplineComputer spline;
		public float followSpeed = 1f;
		public bool follow = true;

		public float Travelled { get; private set; }

		public void RebuildImmediate()
		{
			Travelled = Mathf.Min(Travelled, spline.CalculateLength());
		}

		public void Restart()
		{
			Travelled = 0f;
			transform.position = spline.EvaluateAtDistance(0f);
		}

		private void Update()
		{
			if (!follow || spline == null || spline.Points.Length == 0)
				return;
			Travelled = Mathf.Min(Travelled + followSpeed * Time.deltaTime, spline.CalculateLength());
			transform.position = spline.EvaluateAtDistance(Travelled);
		}
	}
}
