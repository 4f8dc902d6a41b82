/*
 * The shelter kitchen's mutants: the destination points that they may head for.
 */
using System.Collections.Generic;
using System.Linq;
using WIUtils;

namespace Shelter.Mutants
{
    public class ShelterMutantsManager : TemporalSingleton<ShelterMutantsManager>
    {
        /// <summary>
        /// The destination points, spawn points left out, of flying or of walking mutants.
        /// </summary>
        public List<MutantDestPoint> GetDestPoints(bool flying)
        {
            return FindObjectsOfType<MutantDestPoint>().Where(destPoint => !(destPoint is MutantSpawnPoint) && destPoint.ForFlyingMutants == flying).ToList();
        }
    }
}
