/*
 * The pizzeria's checkout spot.
 */
namespace Pizza
{
    public class PizzaCheckoutSpawnpoint : SpawnPoint
    {
    }
}
