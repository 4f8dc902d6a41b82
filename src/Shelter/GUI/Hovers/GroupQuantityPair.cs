/*
 * A pair of a product group and a quantity.
 */
public class GroupQuantityPair<T1, T2>
{
    public T1 group;
    public T2 quantity;

    public GroupQuantityPair(T1 group, T2 quantity)
    {
        this.group = group;
        this.quantity = quantity;
    }
}
