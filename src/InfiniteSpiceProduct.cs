/*
 * A spice that never runs out, giving out a set quantity at each use.
 */
public class InfiniteSpiceProduct : Product
{
    public int OverriddenSpawnQuantity;
}
