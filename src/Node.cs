/*
 * One A* grid cell. It holds the walkability, world position, grid coordinates and terrain penalty
 * that Grid sets, plus per-search state: G and H costs, a parent link for tracing the path back,
 * and the slot index that Heap maintains.
 */
using System;
using UnityEngine;

public class Node : IHeapItem<Node>, IComparable<Node>
{
    public Node Parent;
    public Vector3 WorldPosition;
    public bool IsWalkable;
    public int GridX;
    public int GridY;
    public int GCost;
    public int HCost;
    public int FCost => GCost + HCost;
    public int Index { get; set; }
    public int Penalty;

    public Node(bool isWalkable, Vector3 worldPosition, int gridX, int gridY, int penalty)
    {
        IsWalkable = isWalkable;
        WorldPosition = worldPosition;
        GridX = gridX;
        GridY = gridY;
        Penalty = penalty;
    }

    /// <summary>
    /// Octile distance, where a diagonal step costs 14 and a straight step costs 10; for dx = 3 and
    /// dy = 1 this gives 14 * 1 + 10 * 2 = 34.
    /// </summary>
    public int GetDistance(Node target)
    {
        int distanceX = Mathf.Abs(GridX - target.GridX);
        int distanceY = Mathf.Abs(GridY - target.GridY);

        if (distanceX > distanceY)
            return 14 * distanceY + 10 * (distanceX - distanceY);

        return 14 * distanceX + 10 * (distanceY - distanceX);
    }


    /// <summary>
    /// The result is negated so a lower F cost, and then a lower H cost on a tie, compares as
    /// greater; Heap moves greater items toward the root.
    /// </summary>
    public int CompareTo(Node node)
    {
        int compare = FCost.CompareTo(node.FCost);
        if (compare == 0)
        {
            compare = HCost.CompareTo(node.HCost);
        }

        return -compare;
    }

    /// <summary>
    /// True when the other node's F cost is at most this node's and its H cost is strictly lower.
    /// </summary>
    public bool IsOverallCostLower(Node node)
    {
        return IsFCostLowerOrEqual(node) &&
               node.HCost <
               this.HCost;
    }

    private bool IsFCostLowerOrEqual(Node node)
    {
        var IsLower = node.FCost < FCost;
        var IsEqual = node.FCost == FCost;

        return IsLower || IsEqual;
    }
}
