/*
 * The kitchen's registered objects, found by their type.
 */
using System.Collections.Generic;
using System.Linq;

public class ObjectContainer
{
    private readonly List<object> objects = new List<object>();

    public void RegisterObject<T>(T registered)
    {
        if (!objects.Contains(registered))
        {
            objects.Add(registered);
        }
    }

    public void UnRegisterObject<T>(T registered)
    {
        objects.Remove(registered);
    }

    /// <summary>
    /// The first registered object of that type, or null.
    /// </summary>
    public T GetObject<T>() where T : class
    {
        return objects.OfType<T>().FirstOrDefault();
    }
}
