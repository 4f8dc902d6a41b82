/*
 * The skill that lengthens the overtime of a recipe.
 */
public class LongerOvertime : BasicSkill
{
}
