/*
 * The kinds of places a movable may be put.
 */
public enum MovableDestination
{
    Default,
    KneadingMachineTools,
    BemarInDrawer,
    BemarInMachine
}
