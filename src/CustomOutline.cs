/*
 * An outline object that marks a clickable part of the kitchen.
 */
using UnityEngine;

public class CustomOutline : MonoBehaviour
{
    public virtual void Awake()
    {
    }
}
