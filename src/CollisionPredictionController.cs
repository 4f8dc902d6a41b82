/*
 * Predicts whether a movable put at a point of the prediction path would overlap a solid collider.
 */
using System.Linq;
using UnityEngine;

public class CollisionPredictionController
{
    public bool IsCollision { get; private set; }

    public bool CheckCollisions(IMovable movable, Transform at)
    {
        Collider collider = movable.gameObject.GetComponent<Collider>();
        IsCollision = collider != null && Physics.OverlapBox(at.position, collider.bounds.extents * 0.99f, Quaternion.identity)
            .Any(other => !other.isTrigger && !other.transform.IsChildOf(movable.gameObject.transform));
        return IsCollision;
    }
}
