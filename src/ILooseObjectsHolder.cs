/*
 * Something that holds loose product parts, such as flour in a bowl, with their totals per product.
 */
using System.Collections.Generic;

public interface ILooseObjectsHolder
{
    int MostQuantityProductID { get; }

    IReadOnlyDictionary<int, float> LooseProductsAmountRead { get; }
}
