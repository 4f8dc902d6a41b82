/*
 * Something that makes copies of itself.
 */
public interface IInstantiable<T>
{
    T GetInstance();
}
