/*
 * The perk that resets a dish's time.
 */
public class ResetDishTimePerk : BasicPerk
{
}
