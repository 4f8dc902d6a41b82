/*
 * The pizza oven's fuel: setting the fuel level tells the listeners the new level.
 */
using System;
using UnityEngine;

namespace Pizza
{
    public class PizzaOven : MonoBehaviour
    {
        [SerializeField]
        private float currentFuel;

        public event Action<float> FuelChanged;

        public float CurrentFuel
        {
            get => currentFuel;
            set
            {
                currentFuel = value;
                FuelChanged?.Invoke(value);
            }
        }
    }
}
