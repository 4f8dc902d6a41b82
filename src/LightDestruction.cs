/*
 * A light that can be broken. The loaded kitchen's instances are kept in Lights, which
 * GameManager empties when the kitchen is left.
 */
using System.Collections.Generic;
using UnityEngine;

public class LightDestruction : MonoBehaviour
{
    public static List<LightDestruction> Lights = new List<LightDestruction>();
}
