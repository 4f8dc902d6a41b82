/*
 * A plant pot of the shelter farm: a seedling is placed in it, covered (planted), watered, and
 * harvested once grown; what the player may do to it now is in its flags.
 */
namespace Shelter.Farm
{
    public class PlantPot : Clickable
    {
        public enum PlantPotStates
        {
            Empty,
            Placed,
            Planted
        }

        public PlantPotStates CurrentState { get; set; }

        public Seedling Seedling { get; set; }

        public bool CanPlaceSeedling { get; set; }

        public bool CanPlantSeedling { get; set; }

        public bool CanTakeOutSeedling { get; set; }

        public bool CanWaterPot { get; set; }
    }
}
