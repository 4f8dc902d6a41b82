/*
 * The bar of how far a throw is charged, from 0 to 1.
 */
using UnityEngine;

namespace CS.GUI
{
    public class GUIThrowProgressBar : MonoBehaviour
    {
        public float Progress { get; set; }
    }
}
