/*
 * The perk that gives recipes more time.
 */
public class TimeEnhancerPerk : BasicPerk
{
}
