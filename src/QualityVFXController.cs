/*
 * The root of a visual effect prefab served by the quality manager, known by its kind.
 */
using UnityEngine;

public class QualityVFXController : MonoBehaviour
{
    public VFXType Type;
}
