/*
 * A skewer for the grill.
 */
using System.Collections.Generic;

/// <summary>
/// A part may be attached when its own stats type, or the given type if the part is null, is in
/// attachableTypes.
/// </summary>
public class GrillSkewer : Movable
{
    public List<ProductPart> AttachedProducts { get; } = new List<ProductPart>();

    public List<ProductType> attachableTypes = new List<ProductType>();

    public bool CanBeAttach(ProductPart part, ProductType type)
    {
        return attachableTypes.Contains(part != null ? part.stats.type : type);
    }
}
