/*
 * A magnetic slot that attaches only FridgeMagnet objects and remembers the latest one as its
 * occupant. IsBusy reports an occupant until that same object leaves the trigger.
 */
using UnityEngine;

public class MagneticCell : MagneticSurface
{
    private GameObject myMagneticObject;
    protected override void OnTriggerEnter(Collider other)
    {
        // This check runs before the base call, so a cell never attaches other Magnets.
        if (other.gameObject.GetComponent<FridgeMagnet>() != null)
        {
            base.OnTriggerEnter(other);
            Register(other.gameObject);
        }
    }
    private void OnTriggerExit(Collider other)
    {
        // Instance IDs compare the exiting object with the occupant, so other objects leaving do
        // not clear it.
        if (myMagneticObject != null && ((other.gameObject).GetInstanceID() == myMagneticObject.GetInstanceID()))
        {
            Deregister();
        }
    }
    public void Register(GameObject magneticObject)
    {
        myMagneticObject = magneticObject;
    }
    public void Deregister()
    {
        myMagneticObject = null;
    }
    public bool IsBusy()
    {
        return (myMagneticObject != null);
    }

}
