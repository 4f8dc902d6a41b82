/*
 * The products an infinite fluid source holds without parts of their own, with their amounts.
 */
using System.Collections.Generic;

public class VirtualProductTransporter
{
    public Dictionary<ProductPartStats, float> currentProducts = new Dictionary<ProductPartStats, float>();
}
