/*
 * A save pack that has more to do once every pack of a loaded save has been applied.
 */
public interface ILoadActionsHandler
{
    void HandleAfterLoadAll();
}
