/*
 * The fuel hatch of the pizza oven.
 */
public class PizzaOvenCombustor : Clickable
{
    public bool CanAddFuel { get; set; }
}
