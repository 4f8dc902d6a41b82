/*
 * Spawn point on a Fork tool: it accepts only food pieces whose height at their final rotation is
 * under the Fork's limit, closes the Fork's jaws after each registration and opens them when the
 * piece leaves.
 */
using UnityEngine;

public class TongsSpawnPoint : SpawnPoint
{
	private Fork myTool;

	public override void Awake()
	{
		base.Awake();
		myTool = MovableBackup.TryGetComponent<Fork>(base.gameObject, true);
	}

	public override void RegisterMovable(IMovable toRegister, bool copy, bool pay, bool playSound = true, bool fromSave = false)
	{
		base.RegisterMovable(toRegister, copy, pay, playSound, fromSave);
		myTool.CloseJaws();
	}

	public override IMovable UnregisterMovable(IMovable what = null, bool stayInHand = false)
	{
		IMovable released = base.UnregisterMovable(what, stayInHand);
		if (released != null)
		{
			myTool.OpenJaws();
		}
		return released;
	}

	/// <summary>
	/// With no Fork, everything is accepted. Otherwise, non-ProductPart items fail, and a height of
	/// exactly 0 or one below maxSpawnYBounds passes; for example, a limit of 0.05 accepts 0.03 and
	/// rejects 0.08.
	/// </summary>
	protected override bool CheckMove(IMovable movable)
	{
		if (myTool != null)
		{
			ProductPart component = movable.gameObject.GetComponent<ProductPart>();
			Quaternion moveEndRotation = movable.GetMoveEndRotation(this);
			if (component == null)
			{
				return false;
			}
			float productPartYbounds = component.GetProductPartYbounds(moveEndRotation);
			if (productPartYbounds == 0f || productPartYbounds < myTool.maxSpawnYBounds)
			{
				return true;
			}
			return false;
		}
		return true;
	}
}
