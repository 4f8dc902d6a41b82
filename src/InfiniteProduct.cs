/*
 * A product the kitchen never runs out of.
 */
public class InfiniteProduct : Movable
{
    public ProductPartStats stats = new ProductPartStats();

    public int ID => stats.productID;

    /// <summary>
    /// How much one take of it gives.
    /// </summary>
    public float Quantity => stats.quantity;
}
