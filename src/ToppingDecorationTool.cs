/*
 * A tool that holds one loose topping product to sprinkle on cakes.
 */
public class ToppingDecorationTool : MovableTool
{
    public int productId = -1;

    public bool IsEmpty => productId < 0;

    public bool CanAddProduct(int looseProductId)
    {
        return IsEmpty || productId == looseProductId;
    }
}
