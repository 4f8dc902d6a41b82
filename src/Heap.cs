/*
 * Keeps a binary heap in a fixed-size array. Each item stores its own slot in Index, so Contains
 * runs in constant time and Update can sift the item without searching for it. CompareTo greater
 * than zero means higher priority, so with Node's negated comparison the node with the lowest F
 * cost sits at the root.
 */

public partial class Heap<T> where T : IHeapItem<T>
{
    public int Count { get; private set; }

    private T[] items;

    public Heap(int size)
    {
        items = new T[size];
    }

    /// <summary>
    /// Capacity is fixed by the constructor, so Count must be below it. The first item gets parent
    /// index (0 - 1) / 2 = 0, which is itself; it compares equal to itself and stays put.
    /// </summary>
    public void Add(T item)
    {
        item.Index = Count;
        items[Count] = item;
        SortUp(item);
        Count++;
    }

    public T RemoveFirst()
    {
        T firstItem = items[0];

        Count--;

        // The last item fills the root slot and then sifts down to restore the order.
        items[0] = items[Count];
        items[0].Index = 0;
        SortDown(items[0]);

        return firstItem;
    }

    /// <summary>
    /// Only sifts upward, so it handles only items whose priority has risen since they were placed.
    /// </summary>
    public void Update(T item)
    {
        SortUp(item);
    }

    public bool Contains(T item)
    {
        // Checks whether the slot at the item's stored Index holds that same item.
        return Equals(items[item.Index], item);
    }

    //-----------------------
    //Sorting Index Maintanance
    //-----------------------
    private void SortDown(T item)
    {
        while (true)
        {
            // Children of slot i are at 2i + 1 and 2i + 2; slot 1 has children 3 and 4.
            int childLeftIndex = item.Index * 2 + 1;
            int childRightIndex = item.Index * 2 + 2;

            if (childLeftIndex < Count)
            {
                int childSwapIndex = childLeftIndex;

                if (IsRightChildWithHigherPriority(childLeftIndex, childRightIndex))
                {
                    childSwapIndex = childRightIndex;
                }

                // A negative result means the chosen child outranks the item, so they swap and the
                // loop continues from the item's new slot.
                if (item.CompareTo(items[childSwapIndex]) < 0)
                {
                    Swap(item, items[childSwapIndex]);
                }
                else
                {
                    return;
                }
            }
            else
            {
                return;
            }
        }
    }

    //-----------------------
    //Sorting Index Maintanance
    //-----------------------
    private void SortUp(T item)
    {
        int parentIndex = GetParentIndex(item);

        while (true)
        {
            T parent = items[parentIndex];

            if (item.CompareTo(parent) > 0)
            {
                Swap(item, parent);
            }
            else
            {
                return;
            }

            parentIndex = GetParentIndex(item);
        }
    }

    private int GetParentIndex(T item)
    {
        // Slots 3 and 4 both map to parent slot 1, because integer division truncates.
        return (item.Index - 1) / 2;
    }

    //-----------------------
    //Helpers
    //-----------------------
    private void Swap(T itemA, T itemB)
    {
        // Swaps the slots and the stored indices together, so every item's Index keeps pointing at
        // its own slot.
        items[itemA.Index] = itemB;
        items[itemB.Index] = itemA;

        int itemIndex = itemA.Index;
        itemA.Index = itemB.Index;
        itemB.Index = itemIndex;
    }
}

public partial class Heap<T>
{
    /// <summary>
    /// False when the right child slot is past the last item.
    /// </summary>
    private bool IsRightChildWithHigherPriority(int childLeftIndex, int childRightIndex)
    {
        return childRightIndex < Count && items[childLeftIndex].CompareTo(items[childRightIndex]) < 0;
    }
}
