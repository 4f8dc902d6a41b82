/*
 * Perk type adding nothing to its MultiplePerDayPerk base.
 */
namespace Pizza
{
    public class RerollQuestPizzaPerk : MultiplePerDayPerk
    {
    }
}
