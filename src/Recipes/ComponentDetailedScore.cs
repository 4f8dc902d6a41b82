/*
 * The score of one component of a dish, and the component's weight in the dish.
 */
namespace Recipes
{
    public class ComponentDetailedScore
    {
        public ComponentBasicData ComponentBasicData = new ComponentBasicData();
        public float ComponentWeight;
    }
}
