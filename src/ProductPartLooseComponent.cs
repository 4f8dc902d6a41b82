/*
 * Makes a product part loose, like a pile of flour: the holder it lies in and the renderer of the
 * surface it deforms while held. It tells its listeners when it is destroyed.
 */
using System;
using UnityEngine;

public class ProductPartLooseComponent : MonoBehaviour
{
    [SerializeField]
    private bool isPowdery;

    [SerializeField]
    private Renderer surfaceDeformationRenderer;

    public event Action<ProductPartLooseComponent> Destroyed;

    public bool IsPowdery => isPowdery;

    public ILooseObjectsHolder LooseObjectsHolder { get; private set; }

    public ProductPart TargetProductPart => GetComponentInParent<ProductPart>();

    public void SetLooseObjectsHolder(ILooseObjectsHolder holder)
    {
        LooseObjectsHolder = holder;
    }

    public void SetSurfaceDeformationRendererEnabled(bool value)
    {
        if (surfaceDeformationRenderer != null)
        {
            surfaceDeformationRenderer.enabled = value;
        }
    }

    private void OnDestroy()
    {
        Destroyed?.Invoke(this);
    }
}
