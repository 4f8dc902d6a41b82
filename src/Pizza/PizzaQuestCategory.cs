/*
 * The categories of pizza quests.
 */
namespace Pizza
{
    public enum PizzaQuestCategory
    {
        Default,
        None,
        Base,
        Quality,
        Quantity,
        Speed
    }
}
