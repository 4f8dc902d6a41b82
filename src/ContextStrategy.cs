/*
 * The base of the context strategies, named by their class: whether it applies to a source and a
 * destination object, and what it does to them.
 */
public class ContextStrategy
{
    public string Name => GetType().Name;

    public virtual bool CanExecute(ContextObjectData src, ContextObjectData dst)
    {
        return false;
    }

    public virtual void Execute(ContextObjectData src, ContextObjectData dst)
    {
    }
}
