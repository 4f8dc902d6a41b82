/*
 * Marker perk type that adds nothing to BasicPerk.
 */
namespace Pizza
{
	public class MaxFuelPizzaPerk : BasicPerk
	{
	}
}
