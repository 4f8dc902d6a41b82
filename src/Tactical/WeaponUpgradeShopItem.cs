/*
 * A weapon upgrade sold in the shelter shop as a virtual item, and how many of it one purchase
 * gives.
 */
using UnityEngine;

namespace Tactical
{
    public class WeaponUpgradeShopItem : ScriptableObject
    {
        [SerializeField] private int quantity = 1;

        public int Quantity => quantity;
    }
}
