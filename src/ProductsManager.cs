/*
 * Which products the player can take in the kitchen: ResetProducts returns to none unlocked (but
 * the additional starting products), UnlockProduct(s) make products available and UnlockAllProducts
 * makes every product available. It finds the kitchen's products in the scene. It creates products from the product prefab and
 * the product's data, on a spawn point or in the player's hand; a loose product comes out loose.
 */
using System.Collections.Generic;
using System.Linq;
using LanleTix;
using UnityEngine;

public class ProductsManager : TemporalSingleton<ProductsManager>
{
    private const string ProductPrefab = "Product";

    public List<ProductGroup> additionalStartingProducts = new List<ProductGroup>();

    protected List<Product> productsInScene;

    private readonly List<int> unlockedProductsIDs = new List<int>();

    /// <summary>
    /// The configured product, or null for an unknown ID.
    /// </summary>
    public ProductGroup GetProductGroup(int id)
    {
        return Game.Configurations.Common.Products.GetProductByID(id);
    }

    public Product CreateProduct(int id, SpawnPoint where, bool pickToHand)
    {
        return CreateProduct(id, where, where.transform.position, Vector3.one, where.transform.rotation, pickToHand, false);
    }

    /// <summary>
    /// With useTransformSetup the product keeps the given pose and scale instead of taking the
    /// spawn point's. Null for an unknown product or when the spawn point cannot take it.
    /// </summary>
    public Product CreateProduct(int id, SpawnPoint where, Vector3 position, Vector3 scale, Quaternion rotation, bool pickToHand, bool useTransformSetup)
    {
        ProductGroup data = Game.Configurations.Common.Products.GetProductByID(id);

        if (data == null)
        {
            return null;
        }

        Product product = Instantiate(Game.AssetBundles.LoadAsset<GameObject>("products", ProductPrefab)).GetComponent<Product>();
        product.id = id;
        product.name = $"Product {id}";
        ProductPart part = product.GetComponent<ProductPart>();
        part.stats = data.stats.CloneToPartStats(id, data.type, data.stats.quantity);

        if (data.type.Is(ProductType.LooseProduct))
        {
            product.gameObject.AddComponent<ProductPartLooseComponent>();
        }

        SpawnPoint target = pickToHand ? Player.Me.MainSpawnPoint : where;

        if (!target.CanTake(part))
        {
            Destroy(product.gameObject);
            return null;
        }

        target.RegisterMovable(part, false, false);

        if (useTransformSetup)
        {
            product.transform.position = position;
            product.transform.rotation = rotation;
            product.transform.localScale = scale;
        }

        return product;
    }

    public bool AllProductsUnlocked { get; protected set; }

    public virtual void ResetProducts()
    {
        AllProductsUnlocked = false;
        unlockedProductsIDs.Clear();
        UnlockProducts(additionalStartingProducts.Select(product => product.id).ToList());
    }

    public void FindProductsInScene()
    {
        productsInScene = FindObjectsOfType<Product>().ToList();
    }

    public virtual List<int> GetAvailableProductsIDs()
    {
        return unlockedProductsIDs;
    }

    public virtual bool IsProductUnlocked(int id)
    {
        return AllProductsUnlocked || unlockedProductsIDs.Contains(id);
    }

    public virtual void UnlockProduct(int id, bool notify = false)
    {
        if (!unlockedProductsIDs.Contains(id))
        {
            unlockedProductsIDs.Add(id);
        }
    }

    public virtual void UnlockProducts(List<int> listOfAvailableProducts, bool shouldNotify = false)
    {
        foreach (int id in listOfAvailableProducts)
        {
            UnlockProduct(id, shouldNotify);
        }
    }

    public virtual void UnlockAllProducts()
    {
        AllProductsUnlocked = true;
        Game.Configurations.Common.Products.AllProducts.ForEach(product => UnlockProduct(product.id));
    }
}
