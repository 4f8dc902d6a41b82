/*
 * The game's fluid settings: the product that blended liquids become.
 */
using System;

[Serializable]
public class FluidInfos
{
    public int MixtureID;
}
