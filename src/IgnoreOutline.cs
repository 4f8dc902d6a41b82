/*
 * An empty marker component; adding it to a GameObject is all it does.
 */
using UnityEngine;

public class IgnoreOutline : MonoBehaviour
{
}
