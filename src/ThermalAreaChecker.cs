/*
 * Watches the heat zone that one part of a burning object is in; StopFire puts its fire out.
 */
using UnityEngine;

public class ThermalAreaChecker : MonoBehaviour
{
    public HeatTrigger currentHeatTrigger;

    public bool IsOnFire { get; set; }

    public void StopFire()
    {
        IsOnFire = false;
    }
}
