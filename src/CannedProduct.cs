/*
 * A product that comes in a can.
 */
using UnityEngine;

public class CannedProduct : Product
{
    public int contentCount = 1;

    public bool IsEmpty => contentCount <= 0;

    public bool IsTurnedDown()
    {
        return Vector3.Dot(transform.up, Vector3.up) < 0f;
    }
}
