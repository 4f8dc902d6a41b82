/*
 * Keeps the loose product parts whose colliders are inside this trigger, and counts how many of
 * each part's colliders overlap it. A part is added when its first collider enters. When its count
 * drops below one, a coroutine waits a few frames and then drops every part still at zero, so a
 * part that slips out and back in is kept. Each add or remove recomputes the quantity total for
 * each product and the dominant product ID, then raises LooseProductAdded or LooseProductsRemoved
 * for listeners such as the visuals component.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class LooseObjectsHolder : MonoBehaviour, ILooseObjectsHolder
{
    /// <summary>
    /// Frames to wait before removal. If a part's collider re-enters within this window, its count
    /// rises again and the part is not removed.
    /// </summary>
    private const int FRAMES_DELAY_TO_REMOVE_PRODUCTS = 5;

    /// <summary>
    /// Seconds between adding a part and enabling its surface deformation renderer.
    /// </summary>
    [SerializeField] private float looseObjectRendererActivationSecondsDelay = .25f;


    public event Action<ProductPartLooseComponent> LooseProductAdded;

    public event Action<ProductPartLooseComponent> LooseProductsRemoved;


    /// <summary>
    /// ID with the largest summed quantity, or -1 when the holder is empty.
    /// </summary>
    public int MostQuantityProductID { get; private set; }

    public IReadOnlyList<ProductPartLooseComponent> LooseProductsRead => LooseProducts;

    public IReadOnlyDictionary<int, float> LooseProductsAmountRead => LooseProductsAmount;

    private List<ProductPartLooseComponent> LooseProducts { get; set; } = new List<ProductPartLooseComponent>();

    private Dictionary<int, float> LooseProductsAmount { get; set; } = new Dictionary<int, float>();

    /// <summary>
    /// For each part, the number of its colliders currently inside the trigger. A part is in
    /// LooseProducts exactly while it has an entry here, because add and remove always update both.
    /// </summary>
    private Dictionary<ProductPartLooseComponent, int> LooseProductsOccurrences { get; set; } = new Dictionary<ProductPartLooseComponent, int>();

    /// <summary>
    /// Keeps only one removal coroutine running at a time. Exits during its wait only lower counts,
    /// and the parts are swept when the wait ends.
    /// </summary>
    private bool HasCoroutineForRemoveObjects { get; set; }



    protected virtual void OnTriggerEnter(Collider collider)
    {
        var looseComponent = collider.GetComponentInParent<ProductPartLooseComponent>();
        // GetComponentInParent makes every child collider of a part count toward that same part.
        if (looseComponent != null && !LooseProductsOccurrences.ContainsKey(looseComponent))
        {
            AddLooseProduct(looseComponent);
        }
        else if (looseComponent != null)
        {
            LooseProductsOccurrences[looseComponent] += 1;
        }
    }

    protected virtual void OnTriggerExit(Collider collider)
    {
        var looseComponent = collider.GetComponentInParent<ProductPartLooseComponent>();
        if (looseComponent != null && LooseProductsOccurrences.ContainsKey(looseComponent))
        {
            LooseProductsOccurrences[looseComponent] -= 1;

            if (LooseProductsOccurrences[looseComponent] < 1 && !HasCoroutineForRemoveObjects)
                Game.Coroutines.StartCoroutine(RemoveLooseProductsDelayed());
        }
    }

    private IEnumerator RemoveLooseProductsDelayed()
    {
        HasCoroutineForRemoveObjects = true;
        for (var i = 0; i < FRAMES_DELAY_TO_REMOVE_PRODUCTS; i++)
            yield return new WaitForEndOfFrame();

        // Sweeps all parts, not only the one whose exit started the wait. The i-- makes up for
        // RemoveLooseProduct shifting the list left.
        for (var i = 0; i < LooseProducts.Count; i++)
        {
            var looseProduct = LooseProducts[i];
            if (looseProduct != null && LooseProductsOccurrences[looseProduct] < 1)
            {
                RemoveLooseProduct(looseProduct);
                i--;
            }
        }
        HasCoroutineForRemoveObjects = false;
    }

    private void AddLooseProduct(ProductPartLooseComponent looseComponent)
    {
        // The count starts at 1 for the collider that triggered the entry.
        LooseProductsOccurrences.Add(looseComponent, 1);
        LooseProducts.Add(looseComponent);

        Game.Coroutines.StartCoroutine(DelayedLooseComponentRendererActivation(looseComponent));
        looseComponent.SetLooseObjectsHolder(this);

        UpdateLooseComponentsAmount();
        LooseProductAdded?.Invoke(looseComponent);

        // RemoveLooseProduct unsubscribes this handler, so a destroyed part is removed at once
        // without waiting for a trigger exit.
        looseComponent.Destroyed += HandleOnLooseProductDestroyed;
    }

    private void RemoveLooseProduct(ProductPartLooseComponent looseComponent)
    {
        LooseProductsOccurrences.Remove(looseComponent);
        LooseProducts.Remove(looseComponent);

        // Clears the part's holder link only if it still points here, so a part already claimed by
        // another holder keeps that link.
        if (looseComponent.LooseObjectsHolder == this)
        {
            looseComponent.SetSurfaceDeformationRendererEnabled(false);
            looseComponent.SetLooseObjectsHolder(null);
        }

        UpdateLooseComponentsAmount();
        LooseProductsRemoved?.Invoke(looseComponent);

        looseComponent.Destroyed -= HandleOnLooseProductDestroyed;
    }

    private void HandleOnLooseProductDestroyed(ProductPartLooseComponent looseComponent)
    {
        RemoveLooseProduct(looseComponent);
    }

    private IEnumerator DelayedLooseComponentRendererActivation(ProductPartLooseComponent looseComponent)
    {
        yield return new WaitForSeconds(looseObjectRendererActivationSecondsDelay);
        // The part may have been destroyed or removed during the delay, so the renderer is enabled
        // only if the part is still held.
        if (looseComponent != null && LooseProducts.Contains(looseComponent))
            looseComponent.SetSurfaceDeformationRendererEnabled(true);
    }

    private void UpdateLooseComponentsAmount()
    {
        MostQuantityProductID = -1;
        LooseProductsAmount.Clear();

        // Sums Quantity per product ID. For example, parts with ID 3 and quantities 2 and 1.5,
        // plus one with ID 7 and quantity 4, give {3: 3.5, 7: 4}.
        foreach (var component in LooseProducts)
        {
            int productId = component.TargetProductPart.ID;
            if (!LooseProductsAmount.ContainsKey(productId))
            {
                LooseProductsAmount.Add(productId, component.TargetProductPart.Quantity);
            }
            else
            {
                LooseProductsAmount[productId] += component.TargetProductPart.Quantity;
            }
        }

        var mostQuantityProductAmount = Single.MinValue;
        foreach (var keyValuePair in LooseProductsAmount)
        {
            float productQuantity = keyValuePair.Value;
            // The strict comparison keeps the first entry met in dictionary order when totals tie.
            // With the totals above, ID 7 wins.
            if (productQuantity > mostQuantityProductAmount)
            {
                MostQuantityProductID = keyValuePair.Key;
                mostQuantityProductAmount = productQuantity;
            }
        }
    }
}
