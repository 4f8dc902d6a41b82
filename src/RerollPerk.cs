/*
 * The perk that rerolls the offered orders.
 */
public class RerollPerk : BasicPerk
{
}
