/*
 * A product of which only a limited number can be bought.
 */
public class LimitedProduct : Product
{
    public int left;

    public bool CanSpawnProduct()
    {
        return left > 0;
    }
}
