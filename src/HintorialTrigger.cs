/*
 * Raises its hint when a collider on the "Player" layer enters it. On Start it registers with
 * Hintorial, so Hintorial.SetTrigger can switch it on or off through the Enabled property, which
 * sets its collider's enabled state.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class HintorialTrigger : MonoBehaviour
{
    public HintorialType type;
    public HintorialArgs args;

    private Collider c;

    public bool Enabled
    {
        get => c.enabled;
        set => c.enabled = value;
    }

    private void Awake()
    {
        // Awake caches the collider before Start registers the trigger, so Enabled works as soon
        // as Hintorial can reach this component.
        c = GetComponent<Collider>();
    }

    private void Start()
    {
        Hintorial.Me.Register(this.type, this);
    }

    private void OnDestroy()
    {
        Hintorial.Me.Deregister(this.type, this);
    }

    private void OnTriggerEnter(Collider c)
    {
        if (c.gameObject.layer == LayerMask.NameToLayer("Player"))
        {
            Hintorial.Me.Raise(type, args);
        }
    }
}
