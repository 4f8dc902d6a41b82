/*
 * A plate for a pizza.
 */
public class PizzaPlate : Movable
{
    public bool HasPizza { get; set; }
}
