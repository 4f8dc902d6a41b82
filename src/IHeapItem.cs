/*
 * An item that Heap can hold: it keeps its own slot index and compares by priority, greater
 * meaning higher.
 */
using System;

public interface IHeapItem<T> : IComparable<T>
{
    int Index { get; set; }
}
