/*
 * Creates the kitchen's containers from the container prefab and the container's price data, on
 * the spawn point given.
 */
using UnityEngine;

public class ObjectsFactory
{
    private const string ContainerPrefab = "Container";

    /// <summary>
    /// With pay the container's price is paid; with pickToHand it goes to the player's hand
    /// instead of the spawn point. Null when the spawn point cannot take it.
    /// </summary>
    public Container CreateContainer(int id, SpawnPoint where, bool pay, bool saveInGame, bool pickToHand)
    {
        Container container = Object.Instantiate(Game.AssetBundles.LoadAsset<GameObject>("containers", ContainerPrefab)).GetComponent<Container>();
        container.id = id;
        container.name = $"Container {id}";
        container.SaveInGame = saveInGame;
        SpawnPoint target = pickToHand ? Player.Me.MainSpawnPoint : where;

        if (!target.CanTake(container))
        {
            Object.Destroy(container.gameObject);
            return null;
        }

        target.RegisterMovable(container, false, pay);
        return container;
    }
}
