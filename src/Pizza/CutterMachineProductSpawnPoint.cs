/*
 * The input of the pizza cutter machine: it says whether the held movable may go in, and why not.
 */
namespace Pizza
{
    public class CutterMachineProductSpawnPoint : SpawnPoint
    {
        public bool IsCorrectActiveMovable(out PizzaMachineProductAddResult result)
        {
            result = CheckDestination(Player.Me.ActiveMovable, this) ? PizzaMachineProductAddResult.Ok : PizzaMachineProductAddResult.DifferentProduct;
            return result == PizzaMachineProductAddResult.Ok;
        }
    }
}
