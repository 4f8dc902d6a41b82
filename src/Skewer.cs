/*
 * A skewer that products are put on; it keeps the products attached to it.
 */
using System.Collections.Generic;

public class Skewer : Movable
{
    public List<ProductPart> AttachedProducts { get; } = new List<ProductPart>();
}
