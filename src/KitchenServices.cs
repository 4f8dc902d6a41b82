/*
 * The kitchen's services. The stands, the kitchen input and the objects factory are created when
 * the kitchen scene has loaded and dropped when the game leaves the kitchen; the tools service
 * lasts and forgets its tools when the game leaves the kitchen.
 */
public class KitchenServices
{
    public ToolsService Tools { get; } = new ToolsService();

    public KitchenObjectContainer ObjectContainer { get; } = new KitchenObjectContainer();

    public ObjectsFactory ObjectsFactory { get; private set; }

    public StandsService Stands { get; private set; }

    public KitchenInput KitchenInput { get; private set; }

    public bool KitchenShown { get; private set; }

    public void HandleKitchenSceneLoaded()
    {
        Stands = new StandsService();
        KitchenInput?.Dispose();
        KitchenInput = new KitchenInput();
        ObjectsFactory = new ObjectsFactory();
        Tools.HandleKitchenSceneLoaded();
    }

    public void HandleKitchenSceneShown()
    {
        KitchenShown = true;
        Tools.HandleKitchenSceneShown();
    }

    public void HandleLeavingKitchenGame()
    {
        KitchenShown = false;
        Stands = null;
        KitchenInput?.Dispose();
        KitchenInput = null;
        ObjectsFactory = null;
        Tools.HandleLeavingKitchenGame();
    }
}
