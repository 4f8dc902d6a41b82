/*
 * Base for kitchen tools. On Awake it registers with the kitchen tool services, its price comes
 * from the tool price table by id, and its spawn points hold placed items, with the first one as
 * the main point.
 */
using System.Collections.Generic;
using UnityEngine;

public class Tool : Clickable, IActivable, IInstantiable<Tool>, IOwnerable, IClickable, ICost
{
	[Header("Tool")]
	public List<SpawnPoint> spawnPoints;

	public UtensilCategory category = UtensilCategory.Other;

	[SerializeField]
	private string customPutDownSound;

	public int id;

	public string CustomPutDownSound => customPutDownSound;

	public virtual bool IsBusy { get; protected set; }

	/// <summary>
	/// The first spawn point, or null when the list is empty.
	/// </summary>
	public virtual SpawnPoint MainSpawnPoint
	{
		get
		{
			if (spawnPoints.Count > 0)
			{
				return spawnPoints[0];
			}
			return null;
		}
	}

	public Stand Owner { get; set; }

	public float Cost => Game.Configurations.Common.Prices.GetPrice(id, AssetBundleType.TOOLS);

	public override void Awake()
	{
		base.Awake();
		Game.KitchenServices.Tools.RegisterNonZeroTool(this);
	}

	public virtual void Activate(WorkStand activator)
	{
	}

	public virtual void Deactivate(WorkStand deactivator)
	{
	}

	public virtual bool CanInteractWith(Container c)
	{
		return false;
	}

	/// <summary>
	/// Clones the whole game object and returns the clone's Tool component.
	/// </summary>
	public Tool GetInstance()
	{
		return Object.Instantiate(base.gameObject).GetComponent<Tool>();
	}

	public virtual void OnCreate(SpawnPoint where)
	{
	}
}
