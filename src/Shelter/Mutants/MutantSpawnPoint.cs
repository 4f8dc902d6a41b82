/*
 * A point where mutants appear and to which they return.
 */
namespace Shelter.Mutants
{
    public class MutantSpawnPoint : MutantDestPoint
    {
    }
}
