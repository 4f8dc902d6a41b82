/*
 * A fluid the kitchen never runs out of, in a carton, a flour bag or another vessel, with the sound
 * it makes when put down.
 */
using UnityEngine;

public class InfiniteFluidProduct : Movable
{
    [SerializeField]
    private string customPutDownSound;

    public bool IsCarton;
    public bool IsFlourBag;

    public string CustomPutDownSound => customPutDownSound;
}
