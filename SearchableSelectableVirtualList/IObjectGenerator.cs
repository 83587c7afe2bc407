namespace SearchableSelectableVirtualList
{
    /// <summary>
    /// Makes the items of a VirtualList: Count of them, each from its index, and back.
    /// </summary>
    public interface IObjectGenerator<T>
    {
        int Count { get; }

        T CreateObject(int index);

        /// <summary>
        /// The index CreateObject would make an item equal to this one at; outside 0 to Count - 1
        /// when it never would.
        /// </summary>
        int IndexOf(T item);
    }
}
