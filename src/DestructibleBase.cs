/*
 * A destructible kitchen object. The loaded kitchen's instances are kept in DestructibleBases, which
 * GameManager empties when the kitchen is left.
 */
using System.Collections.Generic;
using UnityEngine;

public class DestructibleBase : MonoBehaviour
{
    public static List<DestructibleBase> DestructibleBases = new List<DestructibleBase>();
}
