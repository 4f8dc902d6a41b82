/*
 * A seedling of the shelter farm: carried to a plant pot, it grows through its states, and one
 * that turns into a monster can be cut down while alive and picked up once dead.
 */
namespace Shelter.Farm
{
    public class Seedling : Movable
    {
        public enum SeedlingState
        {
            Seed,
            FirstDayGrown,
            Grown,
            Monster
        }

        public SeedlingState CurrentState { get; set; }

        public SeedlingMonster Monster { get; set; }
    }
}
