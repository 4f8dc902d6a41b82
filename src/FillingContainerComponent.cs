/*
 * Marks a fluid source that the pastry pistol takes filling from.
 */
using UnityEngine;

public class FillingContainerComponent : MonoBehaviour
{
}
