/*
 * The fuel hatch of the pizza oven: clicked, it adds a load of fuel to its oven up to the most the
 * oven takes.
 */
using UnityEngine;

public class PizzaOvenCombustor : Clickable
{
    [SerializeField] private float fuelPerLoad = 25f;
    [SerializeField] private float maxFuel = 200f;

    private Pizza.PizzaOven Oven => GetComponentInParent<Pizza.PizzaOven>();

    public bool CanAddFuel => Oven != null && Oven.CurrentFuel < maxFuel;

    public override void OnLeftClick()
    {
        if (CanAddFuel)
        {
            Oven.CurrentFuel = Mathf.Min(maxFuel, Oven.CurrentFuel + fuelPerLoad);
        }
    }
}
