/*
 * The context strategy of a click with empty hands: the clicked object, when it is a movable the
 * player may pick up, goes into the hand.
 */
public class PickUpContextStrategy : ContextStrategy
{
    public override bool CanExecute(ContextObjectData src, ContextObjectData dst)
    {
        return src == null && dst?.GetComponent<DummyMovable>() != null;
    }

    public override void Execute(ContextObjectData src, ContextObjectData dst)
    {
        dst.GetComponent<DummyMovable>().TryPick();
    }
}
