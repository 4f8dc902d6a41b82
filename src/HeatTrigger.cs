/*
 * A heat zone that tracks MovablePhysics objects whose trigger colliders enter it and registers
 * itself on them through AddHeatTrigger, so they can read its Heat and ThermalGoodnesType. Heat
 * comes from an IHeater on customHeater when Start finds one, otherwise from constHeat. A frying
 * zone can take on a grilling ContainerHeatTrigger carried by an entering collider; it then
 * reports grilled as its type until that collider leaves. Zones marked cool attach nothing.
 * Containers are heated only under the rules in Attach.
 */
using System.Collections.Generic;
using System.Linq;
using DarkTonic.MasterAudio;
using UnityEngine;
using LanleTix;

public class HeatTrigger : MonoBehaviour
{
	[SerializeField]
	private GoodnesType thermalGoodnesType;

	public List<Collider> triggers;

	public List<MovablePhysics> attached;

	public bool main;

	public bool global;

	public GameObject customHeater;

	public bool isContainerTrigger;

	public bool fire;

	public bool cool;

	public bool CanSetFire;

	public float constHeat;

	public bool damaged;

	public ActionDestructable ownerActionDestructable;

	private ContainerHeatTrigger customHeatTrigger;

	public IHeater CustomIHeater { get; private set; }

	public virtual GoodnesType ThermalGoodnesType
	{
		get
		{
			if (!customHeatTrigger.IsNull())
			{
				return customHeatTrigger.thermalGoodnesType;
			}
			return thermalGoodnesType;
		}
	}

	/// <summary>
	/// Reading removes destroyed entries first, so callers never see dead objects in the list.
	/// </summary>
	public List<MovablePhysics> Attached
	{
		get
		{
			attached.RemoveAll(Extensions.IsNull);
			return attached;
		}
		set
		{
			attached = value;
		}
	}

	public List<Collider> Triggers
	{
		get
		{
			triggers.RemoveAll(Extensions.IsNull);
			return triggers;
		}
	}

	public SphereCollider SphereTrigger => Triggers.FirstOrDefault((Collider x) => x is SphereCollider) as SphereCollider;

	public virtual float Heat
	{
		get
		{
			if (CustomIHeater != null)
			{
				return CustomIHeater.Heat;
			}
			return constHeat;
		}
	}

	private void Start()
	{
		// Collects only the trigger colliders on this GameObject and replaces whatever list the
		// Inspector held.
		triggers = GetComponents<Collider>().Where((Collider value) => value.isTrigger).ToList();
		if (customHeater != null)
		{
			CustomIHeater = customHeater.GetComponent<IHeater>();
		}
	}

	protected virtual void OnTriggerEnter(Collider collider)
	{
		void TryGetCustomHeatTrigger()
		{
			if (thermalGoodnesType != GoodnesType.ThermalFrying)
			{
				return;
			}
			// Runs before Attach's trigger and cool checks, so any entering collider can set the
			// override. Parents are searched before children.
			ContainerHeatTrigger containerHeatTrigger = collider.GetComponentInParent<ContainerHeatTrigger>() ?? collider.GetComponentInChildren<ContainerHeatTrigger>();
			if (containerHeatTrigger.IsNotNull() && containerHeatTrigger.thermalGoodnesType == GoodnesType.ThermalGrilled)
			{
				customHeatTrigger = containerHeatTrigger;
			}
		}
		TryGetCustomHeatTrigger();
		Attach(collider);
	}

	public virtual void OnTriggerExit(Collider collider)
	{
		void TryRemoveCustomHeatTrigger()
		{
			ContainerHeatTrigger containerHeatTrigger = collider.GetComponentInParent<ContainerHeatTrigger>() ?? collider.GetComponentInChildren<ContainerHeatTrigger>();
			if (containerHeatTrigger.IsNotNull() && containerHeatTrigger == customHeatTrigger)
			{
				customHeatTrigger = null;
			}
		}
		TryRemoveCustomHeatTrigger();
		Detach(collider);
	}

	[ContextMenu("FindOwnerContainer")]
	public virtual Container FindOwnerContainer()
	{
		// Marks this as a container's own zone and registers it on the container that
		// MovableBackup.TryGetComponent finds for this GameObject. Returns null and changes
		// nothing when there is none.
		Container container = MovableBackup.TryGetComponent<Container>(base.gameObject);
		if (container != null)
		{
			isContainerTrigger = true;
			container.OwnHeatTrigger = this;
		}
		return container;
	}

	private void Attach(Collider collider)
	{
		// Non-trigger colliders and cooling zones are ignored, as are objects that carry a
		// LooseObjectsHolder.
		if (!collider.isTrigger || cool)
		{
			return;
		}
		MovablePhysics movablePhysics = MovableBackup.TryGetComponent<MovablePhysics>(collider.gameObject);
		if (!(movablePhysics == null) && !(MovableBackup.TryGetComponent<LooseObjectsHolder>(collider.gameObject) != null))
		{
			// The splash plays only when an object is first added to a cooling-type zone, not
			// while it stays attached.
			if (!Attached.Contains(movablePhysics))
			{
				Attached.Add(movablePhysics);
				if (ThermalGoodnesType == GoodnesType.ThermalCooling)
				{
					MasterAudio.PlaySound3DAtTransform("Water_Splash", base.transform);
				}
			}
			// Non-container movables are heated directly. ColliderHeatAttached runs only when
			// AddHeatTrigger returns true.
			if (!(movablePhysics.Movable is Container container))
			{
				if (movablePhysics.AddHeatTrigger(this))
				{
					movablePhysics.ColliderHeatAttached(collider, this);
				}
				return;
			}
			// A container is heated only when the entering collider carries its own HeatTrigger or
			// when this zone is a microwave.
			if (!(collider.gameObject.GetComponent<HeatTrigger>() == null) || thermalGoodnesType == GoodnesType.ThermalMicrowave)
			{
				Container ownerContainer = MovableBackup.TryGetComponent<Container>(base.gameObject);
				Transform referenceTransform = null;
				// For a container's own zone, the reference height is the owning container's move
				// rigidbody, or this transform when that is missing, and the entering container
				// must be higher. Example: a reference at y 1.2 rejects a pan at y 1.0 and accepts
				// one at y 1.3. For other zones referenceTransform stays null and any container with a
				// move rigidbody qualifies.
				if (isContainerTrigger)
				{
					referenceTransform = base.transform;
					if (ownerContainer != null && ownerContainer.PhysicsController != null && ownerContainer.PhysicsController.MoveRigidbody != null)
					{
						referenceTransform = ownerContainer.PhysicsController.MoveRigidbody.transform;
					}
				}
				if (container.PhysicsController != null && container.PhysicsController.MoveRigidbody != null && (referenceTransform == null || (referenceTransform != null && container.PhysicsController.MoveRigidbody.transform.position.y > referenceTransform.position.y)) && movablePhysics.AddHeatTrigger(this))
				{
					movablePhysics.ColliderHeatAttached(collider, this);
				}
			}
		}
	}

	/// <summary>
	/// Removes this zone from every attached object and stops fires on a BoxOfStuff burn part whose
	/// area checkers point at this zone. It then empties the list.
	/// </summary>
	public void ForceDetachAll()
	{
		foreach (MovablePhysics item in Attached)
		{
			item.RemoveHeatTrigger(this);
			if (item.Movable is BoxOfStuff { Burnpart: var burnpart })
			{
				burnpart.thermalAreaCheckers.ForEach(delegate(ThermalAreaChecker d)
				{
					if (d.currentHeatTrigger == this)
					{
						d.StopFire();
					}
				});
			}
		}
		Attached.Clear();
	}

	private void Detach(Collider collider)
	{
		if (!collider.isTrigger || cool)
		{
			return;
		}
		MovablePhysics movablePhysics = MovableBackup.TryGetComponent<MovablePhysics>(collider.gameObject);
		// Only objects that were attached are released. RemoveHeatTrigger runs before
		// ColliderContainsDetached.
		if (movablePhysics != null && Attached.Contains(movablePhysics))
		{
			movablePhysics.RemoveHeatTrigger(this);
			Attached.Remove(movablePhysics);
			movablePhysics.ColliderContainsDetached(collider, this);
		}
	}
}
