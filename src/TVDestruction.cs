/*
 * A TV that can be broken. The loaded kitchen's instances are kept in TVList, which
 * GameManager empties when the kitchen is left.
 */
using System.Collections.Generic;
using UnityEngine;

public class TVDestruction : MonoBehaviour
{
    public static List<TVDestruction> TVList = new List<TVDestruction>();
}
