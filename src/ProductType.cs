/*
 * The kinds a product belongs to; a product can be of several kinds at once.
 */
using System;

[Flags]
public enum ProductType
{
    None = 0,
    Solid = 1 << 0,
    Liquid = 1 << 1,
    Spice = 1 << 2,
    Garnish = 1 << 3,
    LooseProduct = 1 << 4
}
