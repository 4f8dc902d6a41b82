/*
 * The score of one component of a dish.
 */
namespace Recipes
{
    public class ComponentDetailedScore
    {
        public ComponentBasicData ComponentBasicData = new ComponentBasicData();
    }
}
