/*
 * Spawn point that creates one product when Start runs, owned either by itself or by
 * optionalSpawnTarget, and hands it to ProductSpawned listeners once. The static RequestSpawn
 * overloads all lead to the full version, which builds a temporary GameObject at the given pose,
 * attaches this component and wires the callbacks. Unity runs Start later, so the caller can still
 * set properties on the returned spawner before the product exists. The temporary object is
 * destroyed one second after the product appears.
 */
using System;
using UnityEngine;
using LanleTix;

public class SpawnPointThatSpawnsProductPart : SpawnPoint
{
  /// <summary>
  /// Product ID passed to ProductsManager.CreateProduct.
  /// </summary>
  public int idToCreate;
  /// <summary>
  /// When set, the product is created on this spawn point instead of on the spawner itself.
  /// </summary>
  public SpawnPoint optionalSpawnTarget;
  /// <summary>
  /// When true, the product is created with this spawner's position, scale and rotation.
  /// </summary>
  public bool UseSelfTransformSetup { get; set; }

  /// <summary>
  /// When true, the spawner unregisters whatever gets registered on it right away.
  /// </summary>
  public bool ImmediateUnregisterMovable { get; set; }

  public event System.Action<Product> ProductSpawned;

  /// <summary>
  /// Overloads without a rotation use Quaternion.identity. The Transform overloads copy the
  /// transform's position and rotation.
  /// </summary>
  public static SpawnPointThatSpawnsProductPart RequestSpawn(int productID, Vector3 position) {
    return RequestSpawn(productID, position, Quaternion.identity, null, null);
  }

  public static SpawnPointThatSpawnsProductPart RequestSpawn(int productID, Vector3 position, Action<Product> productSpawned) {
    return RequestSpawn(productID, position, Quaternion.identity, productSpawned, null);
  }

  public static SpawnPointThatSpawnsProductPart RequestSpawn(int productID, Vector3 position, Action<ProductPart> productPartSpawned) {
    return RequestSpawn(productID, position, Quaternion.identity, null, productPartSpawned);
  }

  public static SpawnPointThatSpawnsProductPart RequestSpawn(int productID, Transform positionSetup) {
    return RequestSpawn(productID, positionSetup.position, positionSetup.rotation, null, null);
  }

  public static SpawnPointThatSpawnsProductPart RequestSpawn(int productID, Transform positionSetup, Action<Product> productSpawned) {
    return RequestSpawn(productID, positionSetup.position, positionSetup.rotation, productSpawned, null);
  }

  public static SpawnPointThatSpawnsProductPart RequestSpawn(int productID, Transform positionSetup, Action<ProductPart> productPartSpawned) {
    return RequestSpawn(productID, positionSetup.position, positionSetup.rotation, null, productPartSpawned);
  }

  public static SpawnPointThatSpawnsProductPart RequestSpawn(int productID, Transform positionSetup, Action<Product> productSpawned, Action<ProductPart> productPartSpawned) {
    return RequestSpawn(productID, positionSetup.position, positionSetup.rotation, productSpawned, productPartSpawned);
  }

  /// <summary>
  /// Subscriptions run in this order: the caller's callback, then hooking productPartSpawned onto
  /// the product's ProductPartSpawned event, then scheduling the holder's destruction after 1
  /// second. Adding a null callback with += leaves the event unchanged.
  /// </summary>
  public static SpawnPointThatSpawnsProductPart RequestSpawn(int productID, Vector3 position, Quaternion rotation, Action<Product> productSpawned, Action<ProductPart> productPartSpawned) {
    GameObject spawnHolder = new GameObject();
    spawnHolder.transform.position = position;
    spawnHolder.transform.rotation = rotation;

    SpawnPointThatSpawnsProductPart spawner = spawnHolder.AddComponent<SpawnPointThatSpawnsProductPart>();
    spawner.idToCreate = productID;

    spawner.ProductSpawned += productSpawned;
    spawner.ProductSpawned += (Product product) => product.ProductPartSpawned += productPartSpawned;
    spawner.ProductSpawned += (Product product) => UnityEngine.GameObject.Destroy(spawnHolder.gameObject, 1f);

    return spawner;
  }

  public override void Start() {
    base.Start();

    // There are four paths: the target or the spawner as owner, combined with this transform's
    // pose or CreateProduct's default placement.
    Product product = null;
    if (optionalSpawnTarget != null) {
      if (UseSelfTransformSetup) {
        product = TemporalSingleton<ProductsManager>.Me.CreateProduct(
          idToCreate,
          optionalSpawnTarget,
          transform.position,
          transform.localScale,
          transform.rotation,
          false,
          true);
      } else {
        product = TemporalSingleton<ProductsManager>.Me.CreateProduct(idToCreate, optionalSpawnTarget, false);
      }
    } else if (UseSelfTransformSetup) {
      product = TemporalSingleton<ProductsManager>.Me.CreateProduct(
        idToCreate,
        this,
        transform.position,
        transform.localScale,
        transform.rotation,
        false,
        true);
    } else {
      product = TemporalSingleton<ProductsManager>.Me.CreateProduct(idToCreate, this, false);
    }

    // Listeners fire once and are then cleared. If no product came back, they are not called.
    if (ProductSpawned != null && product != null) {
      ProductSpawned(product);
      ProductSpawned = null;
    }
  }

  public override void RegisterMovable(IMovable toRegister, bool copy, bool pay, bool playSound = true, bool fromSave = false) {
    base.RegisterMovable(toRegister, copy, pay, playSound, fromSave);

    // Unregisters right after the base registration, so the spawner does not keep the movable just
    // registered on it.
    if (ImmediateUnregisterMovable) {
      UnregisterMovable();
    }
  }

  /// <summary>
  /// Drops the listeners, releasing the lambdas that capture the spawn holder.
  /// </summary>
  private void OnDestroy() {
    ProductSpawned = null;
  }
}
