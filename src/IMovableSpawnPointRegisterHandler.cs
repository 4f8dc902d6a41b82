/*
 * An object whose spawn points hold movables for it, such as a container.
 */
public interface IMovableSpawnPointRegisterHandler
{
}
