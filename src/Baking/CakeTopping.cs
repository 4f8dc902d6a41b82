/*
 * The toppings sprinkled on a cake.
 */
using System.Collections.Generic;

namespace Baking
{
    public class CakeTopping
    {
        public List<IProductDecorationItem> ToppingTypes { get; } = new List<IProductDecorationItem>();
    }
}
