/*
 * Listens to a LooseObjectsHolder and plays particle effects tinted to the ingredients it holds.
 * On every add or remove it recomputes CurrentParticlesColor from the holder's totals per product.
 * Adds also report pouring to the kitchen GUI when a Container is a parent, and powdery parts
 * spawn an insertion burst. Removals spawn an ejection effect from the VFX prefab chosen by
 * quality. Insertion instances are tracked and destroyed by Update once they stop playing.
 */
using System.Collections.Generic;
using CS.GUI;
using UnityEngine;
using WIUtils;


public class LooseObjectsHolderVisuals : MonoBehaviour
{
    [SerializeField] private LooseObjectsHolder looseObjectsHolder;
    /// <summary>
    /// Cap on tracked insertion instances. The check uses &gt;, so with 6 a new burst still starts
    /// while six are alive, which allows up to seven.
    /// </summary>
    [SerializeField] private int maximumInstancedOfParticles = 6;

    [SerializeField] private ParticleSystem insertionParticlesTemplate;
    [SerializeField] private ParticleSystem ejectionParticlesTemplate;

    [SerializeField] private Vector3 insertionEffectPivot = new Vector3(0, 0.05f, 0);

    [EnumSubmenuDrawerProperty]
    public VFXType VFXParticleType;

    /// <summary>
    /// Shared by every effect and set from the holder's contents before each effect is spawned.
    /// </summary>
    private Color CurrentParticlesColor { get; set; }

    private List<ParticleSystem> ActiveParticleSystems { get; set; } = new List<ParticleSystem>();

    private QualityVFXController vFXController;
    private ParticleSystem currentVisualParticle;

    public void TriggerInsertionEffect(Vector3 insertionPosition)
    {
        if (ActiveParticleSystems.Count > maximumInstancedOfParticles)
        {
            return;
        }

        // Spawned as a child of this object at the given position, with all its nested systems
        // recoloured.
        var newParticle = CreateInsertionParticlesInstance(insertionParticlesTemplate, insertionPosition);
        newParticle.Play();
        ActiveParticleSystems.Add(newParticle);
    }

    public void TriggerEjectionEffect(Vector3 position)
    {
        PlayEjectionParticles(ejectionParticlesTemplate, position);
    }

    protected virtual void Awake()
    {
        if (looseObjectsHolder != null)
        {
            // Subscribed here and removed in OnDestroy. With no holder assigned, the component
            // only cleans up particles.
            looseObjectsHolder.LooseProductAdded += HandleOnLooseProductAdded;
            looseObjectsHolder.LooseProductsRemoved += HandleOnLooseProductRemoved;
        }

    }

    protected virtual void Update()
    {
        TryRemoveInactiveParticles();
    }

    protected virtual void OnDestroy()
    {
        if (looseObjectsHolder != null)
        {
            looseObjectsHolder.LooseProductAdded -= HandleOnLooseProductAdded;
            looseObjectsHolder.LooseProductsRemoved -= HandleOnLooseProductRemoved;
        }
    }

    private ParticleSystem CreateInsertionParticlesInstance(ParticleSystem template, Vector3 position)
    {
        var instance = Instantiate(template, position, Quaternion.identity, transform);

        var particleSystems = instance.GetComponentsInChildren<ParticleSystem>();
        foreach (var particleSystem in particleSystems)
        {
            SetupColorInSingleParticleSystem(particleSystem);
        }

        return instance;
    }

    private void PlayEjectionParticles(ParticleSystem template, Vector3 position)
    {
        if (vFXController == null)
        {
            // Looked up once for VFXParticleType and cached for later ejections.
            vFXController = WIUtils.Singleton<QualityManager>.Me.GetVFX(VFXParticleType);
        }

        if (vFXController != null)
        {
            // A fresh copy is instantiated on each removal and placed at the part's position. It
            // is not added to ActiveParticleSystems.
            currentVisualParticle = Instantiate(vFXController.gameObject).GetComponent<ParticleSystem>();
            currentVisualParticle.transform.position = position;
        }

        if (currentVisualParticle != null)
        {
            currentVisualParticle.EnableEmission(true, true);
            currentVisualParticle.Play();

            var particleSystems = currentVisualParticle.GetComponentsInChildren<ParticleSystem>();
            foreach (var particleSystem in particleSystems)
            {
                // forceVisible makes the colour opaque. An empty holder's Color.clear, which is
                // (0,0,0,0), becomes opaque black.
                SetupColorInSingleParticleSystem(particleSystem, forceVisible: true);
            }
            // The child Brush is found even when inactive and is given the same colour in Draw
            // mode.
            currentVisualParticle.GetComponentInChildren<Brush>(true).SetupBrushColor(CurrentParticlesColor, BrushType.Draw);
        }
    }

    private void SetupColorInSingleParticleSystem(ParticleSystem particleSystem, bool forceVisible = false)
    {
        if (forceVisible)
        {
            // Alpha is raised to 1 on the stored property itself, so the opaque colour stays for
            // later effects until the next recompute.
            var visibleColor = CurrentParticlesColor;
            visibleColor.a = 1;
            CurrentParticlesColor = visibleColor;
        }

        var main = particleSystem.main;
        main.startColor = CurrentParticlesColor;

        var colorOverLifetime = particleSystem.colorOverLifetime;
        // colorKeys returns a copy of the key array, so the edited keys must be assigned back to
        // the gradient, and the gradient back to the module.
        var colorOverLifetimeGradient = colorOverLifetime.color.gradient;
        var colorOverLifetimeKeys = colorOverLifetimeGradient.colorKeys;

        for (var i = 0; i < colorOverLifetimeKeys.Length; i++)
        {
            // Only the colour keys change, so the alpha keys keep the template's fade.
            colorOverLifetimeKeys[i].color = CurrentParticlesColor;
        }

        colorOverLifetimeGradient.colorKeys = colorOverLifetimeKeys;
        colorOverLifetime.color = colorOverLifetimeGradient;

        var colorBySpeed = particleSystem.colorBySpeed;
        var colorBySpeedGradient = colorBySpeed.color.gradient;
        var colorBySpeedKeys = colorBySpeedGradient.colorKeys;

        for (var i = 0; i < colorBySpeedKeys.Length; i++)
        {
            colorBySpeedKeys[i].color = CurrentParticlesColor;
        }

        colorBySpeedGradient.colorKeys = colorBySpeedKeys;
        colorBySpeed.color = colorBySpeedGradient;
    }

    private void TryRemoveInactiveParticles()
    {
        for (var i = 0; i < ActiveParticleSystems.Count; i++)
        {
            // The i-- keeps the index on the element that shifted into the removed slot.
            if (!ActiveParticleSystems[i].isPlaying)
            {
                Destroy(ActiveParticleSystems[i].gameObject);
                ActiveParticleSystems.RemoveAt(i);
                i--;
            }
        }
    }

    private void HandleOnLooseProductAdded(ProductPartLooseComponent looseComponent)
    {
        UpdateLooseProductsParticlesColor();

        Container container = GetComponentInParent<Container>();
        if(container != null)
        {
            // Reported only when a Container sits on this object or one of its parents.
            GUIKitchen.Me.pouring.ReportPouring(container, looseComponent.TargetProductPart.stats.productID);
        }

        if (looseComponent.IsPowdery)
            TriggerInsertionEffect(looseComponent.transform.position + insertionEffectPivot);
    }

    private void HandleOnLooseProductRemoved(ProductPartLooseComponent looseComponent)
    {
        UpdateLooseProductsParticlesColor();
        TriggerEjectionEffect(looseComponent.transform.position);
    }

    private void UpdateLooseProductsParticlesColor()
    {
        // Without a ProductsManager, the colour stays as it was last computed.
        if (ProductsManager.Me == null)
            return;

        var looseProductsAmount = looseObjectsHolder.LooseProductsAmountRead;
        // Starts transparent, so an empty holder yields Color.clear.
        CurrentParticlesColor = Color.clear;

        // Each entry overwrites the colour, so the result comes from the last product in
        // dictionary order that has a group or a custom colour.
        foreach (var keyValuePair in looseProductsAmount)
        {
            var productsGroup = ProductsManager.Me.GetProductGroup(keyValuePair.Key);
            if (productsGroup != null)
            {
                CurrentParticlesColor = productsGroup.stats.color;
            }

            // A configured custom colour replaces the group colour for the same product ID.
            foreach (var product in Game.Configurations.Baking.Products.ProductGroupsWithCustomColours)
            {
                if (product.ProductGroupID == keyValuePair.Key)
                {
                    CurrentParticlesColor = product.CustomColour;
                }
            }
            
        }
    }
}
