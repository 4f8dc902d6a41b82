/*
 * The kinds of game assets, each in its own asset bundles and price table.
 */
public enum AssetBundleType
{
    PRODUCTS,
    CONTAINERS,
    TOOLS,
    VIRTUAL
}
