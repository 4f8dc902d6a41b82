/*
 * A fan that can be broken. The loaded kitchen's instances are kept in Fans, which
 * GameManager empties when the kitchen is left.
 */
using System.Collections.Generic;
using UnityEngine;

public class FanDestruction : MonoBehaviour
{
    public static List<FanDestruction> Fans = new List<FanDestruction>();
}
