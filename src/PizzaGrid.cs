/*
 * Builds nodes that follow the surface below them instead of a flat plane. For each cell it takes
 * the nearest walkable-tagged hit and lifts the node's position to that hit point plus a small
 * offset. Any unwalkable-tagged hit anywhere along the ray, or no walkable hit at all, makes the
 * node unwalkable with penalty obstacleProximityPenalty. Open cells get penalty 0 before the base
 * class blurs the penalties.
 */
using System.Linq;
using UnityEngine;

public class PizzaGrid : Grid
{
    [Header("[ Pizza Grid Setup ]")]
    [SerializeField]
    private float walkableHitUpwardOffset = 0.1f;

    protected override void CreateGridNodes()
    {
        Vector3 gridBottomLeftPoint = GetGridWorldBottomLeftPoint();

        for (int x = 0; x < gridSizeX; x++)
        {
            for (int y = 0; y < gridSizeY; y++)
            {
                Vector3 localPoint = Vector3.right * (x * nodeDiameter + nodeRadius);
                Vector3 localPointZ = Vector3.forward * (y * nodeDiameter + nodeRadius);
                Vector3 worldPoint = gridBottomLeftPoint + localPoint + localPointZ;

                var hits = Physics.RaycastAll(worldPoint + Vector3.up * 100, Vector3.down);

                // Sorting by distance makes the chosen walkable hit the topmost one under the
                // cell.
                RaycastHit hit = hits
                    .OrderBy(hit => hit.distance)
                    .FirstOrDefault(value => value.transform.CompareTag(WalkableTag));

                // Blocks the cell even when the unwalkable collider lies below the walkable one.
                bool containsUnwalkable = hits.Any(value => value.transform.CompareTag(NotWalkableTag));

                int penalty = 0;
                bool walkable = false;

                if (containsUnwalkable || hit.transform == null)
                {
                    walkable = false;
                    penalty = obstacleProximityPenalty;
                }
                else
                {
                    walkable = true;
                    penalty = 0;

                    // The node moves to the surface height, so any path through it follows that
                    // surface.
                    worldPoint = hit.point + (Vector3.up * walkableHitUpwardOffset);
                }

                gridArray[x, y] = new Node(walkable, worldPoint, x, y, penalty);
            }
        }
    }
}
