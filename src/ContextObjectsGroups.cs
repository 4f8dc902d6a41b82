/*
 * The groups of context objects that transfer between each other.
 */
public enum ContextObjectsGroups
{
    None,
    Containers,
    MovableOnlyContainers
}
