/*
 * The kinds of switch with their own click checks.
 */
public enum SwitchCustomType
{
    Undefined,
    Checkout,
    Pager,
    DirectBellMachine,
    GarbageCart,
    Shortcut
}
