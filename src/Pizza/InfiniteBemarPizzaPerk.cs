/*
 * Perk type with no members beyond its BasicPerk base.
 */
namespace Pizza
{
	public class InfiniteBemarPizzaPerk : BasicPerk { }
}
