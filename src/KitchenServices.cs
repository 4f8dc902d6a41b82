/*
 * The kitchen's services. The stands, the kitchen input, the objects factory, the registered
 * kitchen objects, the fractured objects and the phone's notifications are created when the
 * kitchen scene has loaded, with the cursors view, the hover window's product panel (shown so that
 * it sets itself up and hides before the first hover) and, when the game service has one (a view in
 * Resources/UI/Phones named after the service), the phone. Leaving the kitchen drops them, but for
 * the input, which stops reading the pointer and stays until the next kitchen, as the kitchen's
 * objects still run until its scene is unloaded. The tools service lasts and forgets its tools when
 * the game leaves the kitchen.
 */
using UnityEngine;

public class KitchenServices
{
    public ToolsService Tools { get; } = new ToolsService();

    public ObjectsFactory ObjectsFactory { get; private set; }

    public StandsService Stands { get; private set; }

    public KitchenInput KitchenInput { get; private set; }

    public ObjectContainer ObjectContainer { get; private set; }

    public FracturedObjects FracturedObjects { get; private set; }

    public MobileNotifications MobileNotifications { get; private set; }

    public bool KitchenShown { get; private set; }

    public void HandleKitchenSceneLoaded()
    {
        Stands = new StandsService();
        KitchenInput?.Dispose();
        KitchenInput = new KitchenInput();
        ObjectsFactory = new ObjectsFactory();
        ObjectContainer = new ObjectContainer();
        FracturedObjects = new FracturedObjects();
        MobileNotifications = new MobileNotifications();
        Tools.HandleKitchenSceneLoaded();

        Object.Instantiate(Resources.Load<GameObject>("UI/Cursors"));
        CS.GUI.GUIKitchen.Me.hoverWindow.ShowProductHover();

        GameObject phone = Resources.Load<GameObject>("UI/Phones/" + Game.CurrentGameService?.GetType().Name);
        if (phone != null)
        {
            Object.Instantiate(phone);
        }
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
        ObjectsFactory = null;
        ObjectContainer = null;
        FracturedObjects = null;
        MobileNotifications = null;
        Tools.HandleLeavingKitchenGame();
    }
}
