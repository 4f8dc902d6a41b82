/*
 * A door that can be broken. The loaded kitchen's instances are kept in BrokableDoors, which
 * GameManager empties when the kitchen is left.
 */
using System.Collections.Generic;
using UnityEngine;

public class DoorDestruction : MonoBehaviour
{
    public static List<DoorDestruction> BrokableDoors = new List<DoorDestruction>();
}
