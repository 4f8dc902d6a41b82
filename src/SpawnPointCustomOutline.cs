/*
 * Keeps this outline object inactive until its door opens and deactivates it again when the door
 * closes, so it is clickable only while the door is open.
 */
using UnityEngine;

public class SpawnPointCustomOutline : CustomOutline
{
    [SerializeField]
    Door door;


    public override void Awake()
    {
        base.Awake();

        door.OnDoorOpen += EnableClickable;
        door.OnDoorClose += DisableClickable;
        // Starts hidden whatever the door's current state, until the next open event.
        DisableClickable();
    }

    /// <summary>
    /// Unsubscribes from the door so its events no longer reach this destroyed object.
    /// </summary>
    public void OnDestroy()
    {
        door.OnDoorOpen -= EnableClickable;
        door.OnDoorClose -= DisableClickable;
    }

    void EnableClickable()
    {
        gameObject.SetActive(true);
    }

    void DisableClickable()
    {
        gameObject.SetActive(false);
    }
}
