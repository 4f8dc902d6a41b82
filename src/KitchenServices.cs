/*
 * The services that exist while a kitchen is loaded: they are created when the kitchen scene has
 * loaded and dropped when the game leaves the kitchen.
 */
public class KitchenServices
{
    public StandsService Stands { get; private set; }

    public KitchenInput KitchenInput { get; private set; }

    public bool KitchenShown { get; private set; }

    public void HandleKitchenSceneLoaded()
    {
        Stands = new StandsService();
        KitchenInput = new KitchenInput();
    }

    public void HandleKitchenSceneShown()
    {
        KitchenShown = true;
    }

    public void HandleLeavingKitchenGame()
    {
        KitchenShown = false;
        Stands = null;
        KitchenInput = null;
    }
}
