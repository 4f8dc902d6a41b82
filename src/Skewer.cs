/*
 * A skewer that products are put on; it keeps the products attached to it.
 */
using System.Collections.Generic;

public class Skewer : Movable
{
    public bool CanPipetteBeUsed()
    {
        return AttachedProducts.Count > 0;
    }

    public List<ProductPart> AttachedProducts { get; } = new List<ProductPart>();
}
