/*
 * Builds a 2D grid of path nodes over an XZ rectangle by ray casting down onto tagged colliders,
 * then smooths each node's movement penalty with a box blur. Create must run first: Initialize
 * sizes the node array, CreateGridNodes fills it, and BlurPenaltyMap overwrites each Penalty with
 * a neighbourhood average. Other code then queries the built grid through GetNodeFromWorldPoint,
 * GetNeighbours and GetClosetNodeFromNode. The grid is created once in Init and again through the
 * context menu; nothing updates it while the scene changes.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LanleTix;

public class Grid : TemporalSingleton<Grid>
{
    /// <summary>
    /// Only ray hits on colliders with one of these tags count when classifying a node; every other
    /// collider is ignored.
    /// </summary>
    protected readonly List<string> GridTags = new List<string> {WalkableTag, NotWalkableTag};

    [SerializeField]
    protected Vector2 gridSize = new Vector2(14f, 10f);

    [SerializeField]
    protected Vector3 gridCenter = new Vector3(1.5f, 0, 0);

    [SerializeField]
    protected float nodeRadius = .1f;

    [SerializeField]
    protected int obstacleProximityPenalty = 30;

    [SerializeField]
    protected int blurPenaltyIterations = 5;

    [EnumFlag]
    public GridGizmosDebugMode debugMode;

    protected static readonly string WalkableTag = "A*Walkable";
    protected static readonly string NotWalkableTag = "A*Unwalkable";

    /// <summary>
    /// Indexed [x, y], where x runs along world X and y along world Z.
    /// </summary>
    protected Node[,] gridArray;
    protected float nodeDiameter;
    protected int gridSizeX;
    protected int gridSizeY;
    /// <summary>
    /// Range of the blurred penalties, used only to shade the penalty gizmo.
    /// </summary>
    protected int penaltyMin;
    protected int penaltyMax;

    /// <summary>
    /// Total node count; with the default 14 x 10 size and 0.1 radius this is 70 * 50 = 3500.
    /// </summary>
    public int MaxSize => gridSizeX * gridSizeY;
    public Vector3 GridCenter => gridCenter;
    public float NodeDiameter => nodeDiameter;

    protected override void Init()
    {
        Create();
    }

    public void Create()
    {
        // Initialize must come first, because it sets nodeDiameter and the grid dimensions and
        // allocates the array that CreateGridNodes writes into.
        Initialize();
        CreateGridNodes();

        BlurPenaltyMap(blurPenaltyIterations);
    }

    protected virtual void CreateGridNodes()
    {
        Vector3 gridBottomLeftPoint = GetGridWorldBottomLeftPoint();

        for (int x = 0; x < gridSizeX; x++)
        {
            for (int y = 0; y < gridSizeY; y++)
            {
                // Adding nodeRadius places the point at the centre of its cell; with radius 0.1,
                // cell x = 0 is centred 0.1 in from the left edge.
                Vector3 localPoint = Vector3.right * (x * nodeDiameter + nodeRadius);
                Vector3 localPointZ = Vector3.forward * (y * nodeDiameter + nodeRadius);
                Vector3 worldPoint = gridBottomLeftPoint + localPoint + localPointZ;

                // The ray starts 100 units above the cell and runs straight down. RaycastAll does
                // not sort its results, so this keeps the first tagged hit in the returned order,
                // not the nearest one.
                RaycastHit hit = Physics.RaycastAll(worldPoint + Vector3.up * 100, Vector3.down).FirstOrDefault(
                    value => GridTags.Contains(value.transform.tag));

                int penalty = 0;
                bool walkable = false;

                // A cell with no tagged collider below it is open floor: walkable, with penalty 0.
                if (hit.transform == null)
                {
                    walkable = true;
                }
                else
                {
                    // Any tagged surface adds a base penalty of 10. An unwalkable-tagged surface
                    // also adds obstacleProximityPenalty, so it totals 40 with the defaults.
                    walkable = !string.Equals(hit.transform.tag, NotWalkableTag);
                    penalty = 10;
                }

                if (!walkable)
                {
                    penalty += obstacleProximityPenalty;
                }

                gridArray[x, y] = new Node(walkable, worldPoint, x, y, penalty);
            }
        }
    }

    protected Vector3 GetGridWorldBottomLeftPoint()
    {
        // With the defaults: (1.5, 0, 0) - (7, 0, 0) - (0, 0, 5) = (-5.5, 0, -5).
        return gridCenter - Vector3.right * gridSize.x / 2 - Vector3.forward * gridSize.y / 2;
    }

    private void Initialize()
    {
        nodeDiameter = nodeRadius * 2;
        // 14 / 0.2 = 70 columns and 10 / 0.2 = 50 rows; RoundToInt absorbs float error in the
        // division.
        gridSizeX = Mathf.RoundToInt(gridSize.x / nodeDiameter);
        gridSizeY = Mathf.RoundToInt(gridSize.y / nodeDiameter);

        // Seeded with the opposite extremes so the first blurred value replaces both.
        penaltyMin = int.MaxValue;
        penaltyMax = int.MinValue;

        gridArray = new Node[gridSizeX, gridSizeY];
    }

    private void BlurPenaltyMap(int blurSize)
    {
        // With blurSize 5 the kernel is 11 wide and reaches 5 cells each side.
        int kernelSize = blurSize * 2 + 1;
        int kernelExtends = (kernelSize - 1) / 2;

        int[,] penaltiesHorizontalPass = new int[gridSizeX, gridSizeY];
        int[,] penaltiesVerticalPass = new int[gridSizeX, gridSizeY];

        for (int y = 0; y < gridSizeY; y++)
        {
            // Seeds the running sum for column 0 of each row before the rolling pass.
            for (int x = -kernelExtends; x <= kernelExtends; x++)
            {
                int sampleX = Mathf.Clamp(x, 0, kernelExtends);
                penaltiesHorizontalPass[0, y] += gridArray[sampleX, y].Penalty;
            }

            //This Fast Horizontal Pass createes a rolling value to which we are adding only the new neighbour and the left node in the previous collection is substracted from the total count
            for (int x = 1; x < gridSizeX; x++)
            {
                // Clamping makes the window repeat the border node at the grid edges instead of
                // indexing outside the array.
                int collectionToRemove = Mathf.Clamp(x - kernelExtends - 1, 0, gridSizeX);
                int collectionToAdd = Mathf.Clamp(x + kernelExtends, 0, gridSizeX - 1);

                penaltiesHorizontalPass[x, y] = penaltiesHorizontalPass[x - 1, y] -
                                                gridArray[collectionToRemove, y].Penalty +
                                                gridArray[collectionToAdd, y].Penalty;
            }
        }

        // The vertical pass runs the same rolling sum over the horizontal sums, so each cell ends
        // up holding the total of a kernelSize x kernelSize box.
        for (int x = 0; x < gridSizeX; x++)
        {
            for (int y = -kernelExtends; y <= kernelExtends; y++)
            {
                int sampleY = Mathf.Clamp(y, 0, kernelExtends);
                penaltiesVerticalPass[x, 0] += penaltiesHorizontalPass[x, sampleY];
            }

            // Dividing by kernelSize squared turns the box sum into an average; 121 cells of
            // penalty 40 give 4840 / 121 = 40.
            int blurredPenalty = Mathf.RoundToInt((float) penaltiesVerticalPass[x, 0] / (kernelSize * kernelSize));
            gridArray[x, 0].Penalty = blurredPenalty;

            for (int y = 1; y < gridSizeY; y++)
            {
                int collectionToRemove = Mathf.Clamp(y - kernelExtends - 1, 0, gridSizeY);
                int collectionToAdd = Mathf.Clamp(y + kernelExtends, 0, gridSizeY - 1);

                penaltiesVerticalPass[x, y] = penaltiesVerticalPass[x, y - 1] - penaltiesHorizontalPass[x, collectionToRemove] +
                                              penaltiesHorizontalPass[x, collectionToAdd];

                blurredPenalty = Mathf.RoundToInt((float) penaltiesVerticalPass[x, y] / (kernelSize * kernelSize));
                gridArray[x, y].Penalty = blurredPenalty;

                if (blurredPenalty > penaltyMax)
                {
                    penaltyMax = blurredPenalty;
                }

                if (blurredPenalty < penaltyMin)
                {
                    penaltyMin = blurredPenalty;
                }
            }
        }
    }

    /// <summary>
    /// Returns every in-bounds node in the square ring around the node, excluding the node itself:
    /// up to 8 for range 1 and up to 24 for range 2.
    /// </summary>
    public List<Node> GetNeighbours(Node node, int range = 1)
    {
        List<Node> neighbours = new List<Node>();

        for (int xOffset = -range; xOffset <= range; xOffset++)
        {
            for (int yOffset = -range; yOffset <= range; yOffset++)
            {
                if (xOffset == 0 && yOffset == 0)
                    continue;

                int checkX = node.GridX + xOffset;
                int checkY = node.GridY + yOffset;

                if (IsWithinGridLimits(checkX, checkY))
                {
                    neighbours.Add(gridArray[checkX, checkY]);
                }
            }
        }

        return neighbours;
    }

    public Node GetNodeFromWorldPoint(Vector3 worldPoint)
    {
        // Shifts the origin to the grid's bottom-left corner, so that percentX and percentY run
        // from 0 to 1 across the grid.
        Vector3
            distance = (worldPoint - gridCenter) + new Vector3(gridSize.x / 2, 0, gridSize.y / 2); //Translate origin point in 0,0
        float percentX = distance.x / gridSize.x;
        float percentY = distance.z / gridSize.y;

        // Points outside the rectangle return null, so callers must handle a missing node.
        if (percentX < 0 || percentX > 1 || percentY < 0 || percentY > 1)
        {
            return null;
        }

        percentX = Mathf.Clamp01(percentX);
        percentY = Mathf.Clamp01(percentY);

        // At the grid centre with the defaults, percent 0.5 gives RoundToInt(69 * 0.5) = 34,
        // because 34.5 rounds to the even value, and y = RoundToInt(24.5) = 24.
        int x = Mathf.RoundToInt((gridSizeX - 1) * percentX);
        int y = Mathf.RoundToInt((gridSizeY - 1) * percentY);

        return gridArray[x, y];
    }

    /// <summary>
    /// Searches the ring of the given range around endNode for walkable nodes. LINQ OrderBy is
    /// stable, so the second OrderBy makes distance to endNode the primary key and leaves penalty
    /// as the tie-breaker. If the ring has no walkable node, the search repeats with the range
    /// grown by one.
    /// </summary>
    public Node GetClosetNodeFromNode(Node startNode, Node endNode, int range)
    {
        var nodes = GetNeighbours(endNode, range);
        if (nodes.Any(value => value.IsWalkable))
        {
            return nodes
                .Where(value => value.IsWalkable)
                .OrderBy(value => value.Penalty)
                .OrderBy(value => value.GetDistance(endNode))
                .Select(value => value).First();
        }

        return GetClosetNodeFromNode(startNode, endNode, range = range + 1);
    }

    //----------------------
    // Utils
    //----------------------
    private bool IsWithinGridLimits(int x, int y)
    {
        return x >= 0 && x < gridSizeX && y >= 0 && y < gridSizeY;
    }

    //----------------------
    // Debug
    //----------------------
    [ContextMenu("Recreate grid")]
    private void RecreateGrid()
    {
        Create();
    }

    private void OnDrawGizmos()
    {
        // The array stays null until Create has run, for example in edit mode before play.
        if (gridArray == null) return;

        foreach (Node node in gridArray)
        {
            if (node != null)
            {
                bool draw = false;

                Color color = Color.gray;

                if ((debugMode & GridGizmosDebugMode.Walakble) > 0 && node.IsWalkable)
                {
                    color = Color.green;
                    draw = true;
                }

                if ((debugMode & GridGizmosDebugMode.NotWalakble) > 0 && !node.IsWalkable)
                {
                    color = Color.red;
                    draw = true;
                }

                // Multiplies the base colour by a grey that runs from white at penaltyMin to black
                // at penaltyMax, so cells with higher penalties are drawn darker.
                if ((debugMode & GridGizmosDebugMode.Penalty) > 0)
                {
                    color *= Color.Lerp(Color.white, Color.black,
                        Mathf.InverseLerp(penaltyMin, penaltyMax, node.Penalty));
                    draw = true;
                }


                if (draw)
                {
                    Gizmos.color = color;
                    Gizmos.DrawCube(node.WorldPosition, new Vector3(nodeDiameter, 0.01f, nodeDiameter));
                }
            }
        }
    }
}
