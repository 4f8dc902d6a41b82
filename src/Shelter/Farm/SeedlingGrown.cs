/*
 * A grown seedling of the shelter farm, ready to be harvested.
 */
namespace Shelter.Farm
{
    public class SeedlingGrown : Clickable
    {
    }
}
