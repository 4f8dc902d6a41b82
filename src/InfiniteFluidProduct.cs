/*
 * A fluid the kitchen never runs out of, in a carton, a flour bag or another vessel, with the sound
 * it makes when put down.
 */
using UnityEngine;

public class InfiniteFluidProduct : Movable
{
    public VirtualProductTransporter virtualProductTransporter = new VirtualProductTransporter();

    public bool IsTurnedDown()
    {
        return Vector3.Dot(transform.up, Vector3.up) < 0f;
    }

    [SerializeField]
    private string customPutDownSound;

    public bool IsCarton;
    public bool IsFlourBag;

    /// <summary>
    /// The fluid left in the vessel.
    /// </summary>
    public float Mass = 1f;

    public string CustomPutDownSound => customPutDownSound;

    protected new virtual void Start()
    {
        base.Start();
    }

    public float GetMass()
    {
        return Mass;
    }

    /// <summary>
    /// Called when the flow out of the vessel, and so the mass left, has changed.
    /// </summary>
    public virtual void ChangeTransmissionRate()
    {
    }
}
