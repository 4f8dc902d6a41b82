/*
 * Gives the player an item, paid or free, and takes back items of its kind.
 */
public class CustomSpawner : Clickable
{
    public bool WillPay;
    public int itemAssetId;
    public int cost;

    public bool CanSpawnItem()
    {
        return !WillPay || PlayerStats.Me.Cash >= cost;
    }

    public bool CanPutBack(IMovable movable)
    {
        return movable.AssetId == itemAssetId;
    }
}
