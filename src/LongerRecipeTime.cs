/*
 * The skill that gives recipes more time.
 */
public class LongerRecipeTime : BasicSkill
{
}
