/*
 * An empty MonoBehaviour with no fields or behaviour.
 */
using UnityEngine;

namespace Pizza {
	public class DebugDoughAndSauceCreator : MonoBehaviour
	{
	}
}
