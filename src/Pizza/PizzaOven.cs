/*
 * The pizza oven's fuel: setting the fuel level tells the listeners the new level. While there is
 * fuel it burns down by its rate once a second.
 */
using System;
using UnityEngine;

namespace Pizza
{
    public class PizzaOven : MonoBehaviour
    {
        [SerializeField]
        private float currentFuel;

        [SerializeField]
        private float fuelBurntPerSecond = 1f;

        private float burnTime;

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

        private void Update()
        {
            if (currentFuel <= 0f)
            {
                burnTime = 0f;
                return;
            }

            burnTime += Time.deltaTime;

            if (burnTime >= 1f)
            {
                burnTime -= 1f;
                CurrentFuel = Mathf.Max(0f, currentFuel - fuelBurntPerSecond);
            }
        }
    }
}
