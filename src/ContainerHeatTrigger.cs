/*
 * A HeatTrigger belonging to a container that reports the heat of the zone its container currently
 * sits in, when that zone is another one, instead of its own. FindOwnerContainer also stores the
 * container it finds.
 */
using UnityEngine;

public class ContainerHeatTrigger : HeatTrigger
{
	[SerializeField]
	protected Container containerAttached;

	public override float Heat
	{
		get
		{
			if (containerAttached != null && containerAttached.PhysicsController.CurrentHeatTrigger != null && containerAttached.PhysicsController.CurrentHeatTrigger != this)
			{
				return containerAttached.PhysicsController.CurrentHeatTrigger.Heat;
			}
			return base.Heat;
		}
	}

	public override Container FindOwnerContainer()
	{
		Container container = base.FindOwnerContainer();
		if (container != null)
		{
			containerAttached = container;
		}
		return container;
	}
}
