/*
 * Marks an object for the context actions between a held and a hovered object.
 */
using UnityEngine;

public class ContextObjectData : MonoBehaviour
{
    public ContextObjectsTypes Type;
    public ContextObjectsGroups Groups;
}
