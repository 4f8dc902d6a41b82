/*
 * Holds an immutable request: a start world position, an end world position, and a callback that
 * receives the resulting waypoint array and a bool outcome.
 */
using System;
using UnityEngine;

/// <summary>
/// This class is used by the PathRequestManager and facilitates the request of new paths. It holds the Vector3 information of the start and end.
/// Also, it is responsible to call back the Pathfinder in charge of this path with the outcome of the pathfinding
/// </summary>
public class PathInfo
{
    public Vector3 PathStart { get; private set; }
    public Vector3 PathEnd { get; private set; }
    public Action<Vector3[], bool> Callback { get; private set; }

    public PathInfo(Vector3 pathStart, Vector3 pathEnd, Action<Vector3[], bool> callback)
    {
        PathStart = pathStart;
        PathEnd = pathEnd;
        Callback = callback;
    }
}
