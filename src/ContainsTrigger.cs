/*
 * Decides which movable objects count as inside a container. Objects are attached on trigger entry
 * and by a periodic box overlap, which reparents them under Parent and notifies the Container.
 * They are detached on trigger exit, or when they drift too far from the trigger. Awake links this
 * trigger to its Container, searching the parents when none is assigned. Start then loops forever,
 * alternating an overlap scan and a distance check. Both entry paths pass through OnEnter, which
 * filters by layer and movement before calling Attach.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LanleTix;

public class ContainsTrigger : MonoBehaviour
{
	/// <summary>
	/// Waits use real time, so a zero timeScale does not pause the loop. One full cycle is scan,
	/// wait 0.5 s, distance check, wait 0.5 s.
	/// </summary>
	private const float TIME_BETWEEN_ADDITIONAL_CHECKING = 0.5f;

	private const float ADDITIONAL_DISTANCE_TO_DETACH = 0.1f;

	private const string INGREDIENT_AREA_TRIGGER_LAYER_NAME = "IngredientAreaTrigger";

	private const string PREDICT_COLLISION_LAYER_NAME = "PredictCollision";

	private const string INGREDIENT_MASK_NAME = "Ingredient";

	public Container Container;

	public Transform Parent;

	public Bounds bounds;

	public bool IgnoreIsBelow;

	public bool AttachByOverlapWhenRigidbodySleeping;

	/// <summary>
	/// Stays 0, which matches no layer, until Start sets it, so AttachByOverlapBox finds nothing
	/// before then.
	/// </summary>
	private int mask;

	private List<int> ignoredLayers;

	public Collider[] Triggers { get; private set; }

	private void Awake()
	{
		SetTriggers();
		if (Container == null)
		{
			Container = GetComponentInParent<Container>();
		}
		if (Container != null)
		{
			Container.ContainsTrigger = this;
			Container.TriggersParent = base.transform.parent;
		}
		AssignLayersToIgnore();
	}

	public void SetTriggers()
	{
		Triggers = GetComponents<Collider>().Where((Collider value) => value.isTrigger).ToArray();
	}

	private IEnumerator Start()
	{
		mask = LayerMask.GetMask(INGREDIENT_MASK_NAME);
		while (true)
		{
			// The scan is skipped while the container's rigidbody sleeps unless
			// AttachByOverlapWhenRigidbodySleeping is set or context mode is active. The distance
			// check always runs.
			if (!Container.PhysicsController.MoveRigidbody.IsSleeping() || AttachByOverlapWhenRigidbodySleeping || ContextStrategyController.Me.IsCurrentContextMode)
			{
				AttachByOverlapBox();
			}
			yield return new WaitForSecondsRealtime(TIME_BETWEEN_ADDITIONAL_CHECKING);
			DetachByDistance();
			yield return new WaitForSecondsRealtime(TIME_BETWEEN_ADDITIONAL_CHECKING);
		}
	}

	private void OnDestroy()
	{
		Container = null;
		Parent = null;
	}

	private void DetachByDistance()
	{
		foreach (IMovable movable in Container.MovablesRecursive)
		{
			MovablePhysics movablePhysics = movable.PhysicsController;
			if (movablePhysics != null && movablePhysics.containsTriggers.Contains(this) && IsMovableOutOfRange(movable))
			{
				Detach(movablePhysics, movablePhysics.MovableBackup);
			}
		}
	}

	/// <summary>
	/// Uses transform positions, not bounds centers. Example: trigger extents (0.2, 0.1, 0.3) give
	/// 0.3. A movable whose largest extent is 0.05 gets the limit 0.3 + 0.05 + 0.1 = 0.45, so a
	/// distance of 0.5 detaches it.
	/// </summary>
	private bool IsMovableOutOfRange(IMovable movable)
	{
		float distance = Vector3.Distance(base.transform.position, movable.gameObject.transform.position);
		float triggerExtent = Mathf.Max(bounds.extents.x, bounds.extents.y, bounds.extents.z);
		float maxDistance = Mathf.Max(movable.Bounds.extents.x, movable.Bounds.extents.y, movable.Bounds.extents.z) + triggerExtent + ADDITIONAL_DISTANCE_TO_DETACH;
		return distance > maxDistance;
	}

	private void OnTriggerEnter(Collider other)
	{
		OnEnter(other);
	}

	public void AttachByOverlapBox()
	{
		// The box is axis-aligned, centered at position plus bounds.center, so the object's
		// rotation is ignored. Extents are half-sizes.
		Collider[] colliders = Physics.OverlapBox(base.transform.position + bounds.center, bounds.extents, Quaternion.identity, mask);
		foreach (Collider collider in colliders)
		{
			// Non-trigger colliders and mesh colliders are skipped.
			if (collider.isTrigger && !(collider is MeshCollider))
			{
				OnEnter(collider);
			}
		}
	}

	private void OnEnter(Collider otherCollider)
	{
		// Nothing attaches while the container itself is moving.
		if (!IsTriggerWithCorrectLayer(otherCollider) || Container.IsMoving)
		{
			return;
		}
		MovablePhysics movablePhysics = MovableBackup.TryGetComponent<MovablePhysics>(otherCollider.gameObject);
		// Skips objects flagged CannotBeAtached, objects being moved, and objects already listing
		// this trigger, so repeated scans do not reattach them.
		if (!(movablePhysics == null) && !movablePhysics.CannotBeAtached && !movablePhysics.Movable.IsMoving && !movablePhysics.containsTriggers.Contains(this))
		{
			MovableBackup movableBackup = movablePhysics.MovableBackup;
			if (movableBackup != null)
			{
				Attach(movablePhysics, movableBackup, otherCollider);
			}
		}
	}

	private void OnTriggerExit(Collider other)
	{
		OnExit(other);
	}

	private void OnExit(Collider other)
	{
		if (!IsTriggerWithCorrectLayer(other))
		{
			return;
		}
		MovablePhysics movablePhysics = MovableBackup.TryGetComponent<MovablePhysics>(other.gameObject);
		if (!(movablePhysics == null))
		{
			// Detaches at once when the object is attached to this trigger's parent. Otherwise
			// CheckDetach is deferred by one frame.
			if (movablePhysics.containsTriggers.Contains(this) && movablePhysics.MovableBackup.IsAttached(base.transform.parent))
			{
				MovableBackup movableBackup = movablePhysics.MovableBackup;
				if (movableBackup != null)
				{
					Detach(movablePhysics, movableBackup, other);
				}
			}
			else
			{
				Game.Coroutines.StartWaitForNextFrame(movablePhysics.CheckDetach);
			}
		}
	}

	private bool IsTriggerWithCorrectLayer(Collider other)
	{
		if (other.IsNull())
		{
			return false;
		}
		if (ignoredLayers.IsNull())
		{
			AssignLayersToIgnore();
		}
		// Colliders on the ingredient-area and prediction layers are never treated as contents.
		return other.isTrigger && !ignoredLayers.Contains(other.gameObject.layer);
	}

	private void AssignLayersToIgnore()
	{
		ignoredLayers = new List<int>
		{
			LayerMask.NameToLayer(INGREDIENT_AREA_TRIGGER_LAYER_NAME),
			LayerMask.NameToLayer(PREDICT_COLLISION_LAYER_NAME)
		};
	}

	public void Attach(MovablePhysics movablePhysics, MovableBackup movableBackup, Collider collider = null)
	{
		// A container never contains itself, and ingredients held by a skewer are not taken.
		if (!(Container != null) || !Container.CanContainMovables || movablePhysics.Movable.Equals(Container) || IsSkewerBlocking(movablePhysics))
		{
			return;
		}
		// isBelow is true when the object lies below the container along its up axis.
		// IgnoreIsBelow cancels that rejection.
		bool isBelow = movablePhysics.transform.IsBelow(Container.transform, Container.transform.up.Abs());
		// canAttach means a fresh attach is allowed: the backup can attach to this trigger's
		// parent, the object is not a container, and its backup has no parent.
		// belongsToThisTrigger means the object already belongs to this trigger.
		bool canAttach = movableBackup.CanBeAttached(base.transform.parent) && !(movablePhysics.Movable is Container) && movableBackup.parent == null;
		bool belongsToThisTrigger = movablePhysics.ContainsTriggerContainer != null && movablePhysics.ContainsTriggerContainer.ContainsTrigger == this;
		if ((!canAttach && !belongsToThisTrigger) || (isBelow && !IgnoreIsBelow))
		{
			return;
		}
		if (canAttach && !belongsToThisTrigger)
		{
			// The other triggers release the object first so it sits in one container at a time.
			// ToList copies the list because Detach removes entries during the loop.
			foreach (ContainsTrigger item in movablePhysics.containsTriggers.Where((ContainsTrigger v) => v != this).ToList())
			{
				item.Detach(movablePhysics, movableBackup);
			}
		}
		if (!movablePhysics.containsTriggers.Contains(this))
		{
			// Added before MovableAttached and removed again if the container refuses.
			movablePhysics.containsTriggers.Add(this);
		}
		if (canAttach && !belongsToThisTrigger)
		{
			if (Container.MovableAttached(movablePhysics.Movable))
			{
				// Runs only when the container accepts. A ProductPart's joint bones move under
				// Parent as well.
				movableBackup.transform.SetParent(Parent);
				movableBackup.Attach(Parent);
				if (movablePhysics.Movable is ProductPart part && !part.IsNull())
				{
					SetParent(part, Parent);
				}
			}
			else
			{
				movablePhysics.containsTriggers.Remove(this);
			}
		}
		// Runs for fresh and existing attaches, and also when the container refused.
		movablePhysics.ColliderContainsAttached(collider, this);
	}

	public void Detach(MovablePhysics movablePhysics, MovableBackup movableBackup, Collider collider = null)
	{
		// Objects tied to their spawning container never detach.
		if (!(Container != null) || movablePhysics.ShouldBeTiedToSpawningContainer)
		{
			return;
		}
		if (movablePhysics.ColliderContainsDetached(collider, this))
		{
			movablePhysics.containsTriggers.Remove(this);
		}
		// Releases the object only when none of its remaining contains triggers belongs to this
		// container and the container accepts the detach. Its parent is then cleared.
		if (!movablePhysics.ContainsTriggerContainers.Contains(Container) && Container.MovableDetached(movablePhysics.Movable))
		{
			movableBackup.Detach();
			movablePhysics.transform.parent = null;
			if (movablePhysics.Movable is ProductPart part && !part.IsNull())
			{
				SetParent(part, null);
			}
			movablePhysics.ColliderContainsDetached(null, this);
		}
		// An object still flagged as moving, but not the one ActionsManager currently moves, gets
		// its layer reverted and IsMoving cleared.
		if (movablePhysics.Movable.IsMoving && !ActionsManager.Me.IsCurrentMovable(movablePhysics.Movable))
		{
			movableBackup.RevertLayer();
			movablePhysics.Movable.IsMoving = false;
		}
	}

	private bool IsSkewerBlocking(MovablePhysics movablePhysics)
	{
		ProductPart part = movablePhysics.GetComponent<ProductPart>();
		return part != null && part.OwnerSkewer != null;
	}

	/// <summary>
	/// Moves each non-null joint bone under parent, where null means the scene root. A failure on
	/// one bone is logged with the product's details and the loop goes on.
	/// </summary>
	private void SetParent(ProductPart product, Transform parent)
	{
		if (product.IsNull())
		{
			return;
		}
		JointCorrections jointCorrection = product.JointCorrection;
		if (!jointCorrection.IsNull() && jointCorrection.Bones.Any())
		{
			foreach (GameObject item in jointCorrection.Bones.Where((GameObject bone) => !bone.IsNull()))
			{
				try
				{
					item.transform.SetParent(parent);
				}
				catch (Exception exception)
				{
					Debug.LogErrorFormat("Product name: {0} - Product id: {1} - Path: {2} - ContainsTrigger: {3}", product.name, product.ID, product.gameObject.GetGameObjectPath(), base.gameObject.GetGameObjectPath());
					Debug.LogException(exception);
				}
			}
		}
	}
}
