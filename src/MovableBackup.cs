/*
 * Helpers for finding the movable parts of an object.
 */
using UnityEngine;

public class MovableBackup : MonoBehaviour
{
    /// <summary>
    /// The component on the object, or with searchInParents on its nearest parent that has one.
    /// </summary>
    public static T TryGetComponent<T>(GameObject target, bool searchInParents)
    {
        T component = target.GetComponent<T>();

        if (component == null && searchInParents)
        {
            component = target.GetComponentInParent<T>();
        }

        return component;
    }
}
