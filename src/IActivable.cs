/*
 * A tool that a work stand switches on and off.
 */
public interface IActivable
{
    void Activate(WorkStand activator);

    void Deactivate(WorkStand deactivator);
}
