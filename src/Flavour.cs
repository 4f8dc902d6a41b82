/*
 * The flavour a product part has of its own.
 */
using System;

[Serializable]
public class Flavour
{
    public float FlavourValue;
}
