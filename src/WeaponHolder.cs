/*
 * The rack the shelter rifle is hung on: it holds only the rifle, which hangs on it from the start.
 */
using UnityEngine;

public class WeaponHolder : SpawnPoint
{
    [SerializeField]
    private Shelter.Rifle rifle;

    public override void Start()
    {
        base.Start();
        if (rifle != null)
        {
            RegisterMovable(rifle, false, false);
        }
    }

    protected override bool CheckMove(IMovable movable)
    {
        return movable is Shelter.Rifle;
    }
}
