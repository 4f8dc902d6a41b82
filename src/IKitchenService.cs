/*
 * A service that lives with the kitchen: it is told when the kitchen scene is loaded and shown,
 * and when the player leaves the kitchen game.
 */
public interface IKitchenService
{
    void HandleKitchenSceneLoaded();

    void HandleKitchenSceneShown();

    void HandleLeavingKitchenGame();
}
