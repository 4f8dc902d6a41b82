/// <summary>
/// Spawn point that creates one container with idToCreate when it starts.
/// </summary>
public class SpawnPointThatSpawnsContainer : SpawnPoint
{
  public int idToCreate;

  public override void Start() {
    base.Start();
    Game.KitchenServices.ObjectsFactory.CreateContainer(idToCreate, this, false, false, false);
  }
}
