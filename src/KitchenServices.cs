/*
 * The services that exist while a kitchen is loaded: they are created when the kitchen scene has
 * loaded and dropped when the game leaves the kitchen.
 */
public class KitchenServices
{
    public StandsService Stands { get; private set; }

    public bool KitchenShown { get; private set; }

    public void HandleKitchenSceneLoaded()
    {
        Stands = new StandsService();
    }

    public void HandleKitchenSceneShown()
    {
        KitchenShown = true;
    }

    public void HandleLeavingKitchenGame()
    {
        KitchenShown = false;
        Stands = null;
    }
}
