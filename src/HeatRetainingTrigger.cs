/*
 * Turns off temperatureReduction on a MovablePhysics whose collider enters this trigger and turns
 * it back on when the collider leaves. Colliders without that component are ignored.
 */
using UnityEngine;

public class HeatRetainingTrigger : MonoBehaviour
{
	private void OnTriggerEnter(Collider collider)
	{
		SetTemperatureReduction(value: false, collider.gameObject);
	}

	private void OnTriggerExit(Collider collider)
	{
		SetTemperatureReduction(value: true, collider.gameObject);
	}

	private void SetTemperatureReduction(bool value, GameObject gameObject)
	{
		MovablePhysics movablePhysics = gameObject.GetComponent<MovablePhysics>();
		if (movablePhysics != null)
		{
			movablePhysics.temperatureReduction = value;
		}
	}
}
