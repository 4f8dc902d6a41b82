/*
 * The kitchen's one-of-a-kind objects, such as the bakery's counter, found by their type.
 */
using System.Collections.Generic;
using System.Linq;

public class KitchenObjectContainer
{
    private readonly List<object> objects = new List<object>();

    public void Register(object kitchenObject)
    {
        objects.Add(kitchenObject);
    }

    public void Unregister(object kitchenObject)
    {
        objects.Remove(kitchenObject);
    }

    /// <summary>
    /// The last registered object of the type, or null.
    /// </summary>
    public T GetObject<T>() where T : class
    {
        return objects.OfType<T>().LastOrDefault();
    }
}
