/*
 * An object that the player's actions can destroy. The loaded kitchen's instances are kept in ActionDestructables, which
 * GameManager empties when the kitchen is left.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActionDestructable : MonoBehaviour
{
    public static List<ActionDestructable> ActionDestructables = new List<ActionDestructable>();
}
