/*
 * Which products the player can take in the kitchen: ResetProducts returns to none unlocked,
 * UnlockAllProducts makes every product available.
 */
using LanleTix;

public class ProductsManager : TemporalSingleton<ProductsManager>
{
    public bool AllProductsUnlocked { get; protected set; }

    public virtual void ResetProducts()
    {
        AllProductsUnlocked = false;
    }

    public virtual void UnlockAllProducts()
    {
        AllProductsUnlocked = true;
    }
}
