/*
 * A TV of the kitchen and its orders panel.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace CS.GUI.TV
{
    public class TVUI : MonoBehaviour
    {
        public TVOrdersUI orders;

        public static List<TVUI> GetTVs()
        {
            return FindObjectsOfType<TVUI>().ToList();
        }
    }
}
