/*
 * A burnt piece of food, or the part of an object that burns, with the checkers of the heat zones
 * its areas are in.
 */
using System.Collections.Generic;

public class BurnPart : Movable
{
    public List<ThermalAreaChecker> thermalAreaCheckers = new List<ThermalAreaChecker>();
}
