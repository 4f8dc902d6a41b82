/*
 * The chaos tool; Active tells whether it is in use.
 */
using UnityEngine;

namespace CS.ChaosTool
{
    public class ChaosTool : MonoBehaviour
    {
        public ChaosToolVisuals Visuals => GetComponent<ChaosToolVisuals>();

        public static bool Active;
    }
}
