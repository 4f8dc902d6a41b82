/*
 * Keeps what a movable had before a container's contents trigger took it in: the parent it is
 * attached to and the layer to return to. Also helpers for finding the movable parts of an object.
 */
using UnityEngine;

public class MovableBackup : MonoBehaviour
{
    private int layer;

    /// <summary>
    /// The transform the movable is attached to, or null.
    /// </summary>
    public Transform parent { get; private set; }

    private void Awake()
    {
        layer = gameObject.layer;
    }

    /// <summary>
    /// A movable is never attached under itself.
    /// </summary>
    public bool CanBeAttached(Transform target)
    {
        return target != null && !target.IsChildOf(transform);
    }

    public void Attach(Transform target)
    {
        parent = target;
    }

    public void Detach()
    {
        parent = null;
    }

    public bool IsAttached(Transform target)
    {
        return parent != null && parent == target;
    }

    public void RevertLayer()
    {
        gameObject.layer = layer;
    }

    /// <summary>
    /// The component on the object, or with searchInParents on its nearest parent that has one.
    /// </summary>
    public static T TryGetComponent<T>(GameObject target, bool searchInParents = false)
    {
        T component = target.GetComponent<T>();

        if (component == null && searchInParents)
        {
            component = target.GetComponentInParent<T>();
        }

        return component;
    }
}
