/*
 * Serves the visual effect prefabs of the persistent managers by their kind.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class QualityManager : WIUtils.Singleton<QualityManager>
{
    [SerializeField]
    private List<QualityVFXController> vfx = new List<QualityVFXController>();

    /// <summary>
    /// The prefab of the kind, or null when there is none.
    /// </summary>
    public QualityVFXController GetVFX(VFXType type)
    {
        return vfx.FirstOrDefault(prefab => prefab != null && prefab.Type == type);
    }
}
