/*
 * The objects launcher, into which held objects are loaded.
 */
public class ObjectsLauncherController : Clickable
{
}
