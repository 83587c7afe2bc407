using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace SearchableSelectableVirtualList
{
    /// <summary>
    /// A list over a generator that creates each item only when it is first read. A position is
    /// one of the list as it stands; an index is the generator's, and stays the same when items
    /// before it are removed.
    /// </summary>
    public class VirtualList<T> : IList<T>, IList where T : class
    {
        private readonly IObjectGenerator<T> _generator;
        private readonly T[] _cache;
        private readonly SortedSet<int> _removed = new SortedSet<int>();

        public VirtualList(IObjectGenerator<T> generator)
        {
            _generator = generator;
            _cache = new T[generator.Count];
        }

        /// <summary>
        /// The items read so far, by generator index; a slot never read is null.
        /// </summary>
        public T[] Cache
        {
            get { return _cache; }
        }

        public int Count
        {
            get { return _cache.Length - _removed.Count; }
        }

        public bool IsFixedSize
        {
            get { return false; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool IsSynchronized
        {
            get { return false; }
        }

        public object SyncRoot
        {
            get { return this; }
        }

        public T this[int position]
        {
            get { return ItemAt(ToIndex(position)); }
            set { _cache[ToIndex(position)] = value; }
        }

        object IList.this[int position]
        {
            get { return this[position]; }
            set { this[position] = (T)value; }
        }

        protected IObjectGenerator<T> Generator
        {
            get { return _generator; }
        }

        public int IndexOf(T item)
        {
            int index = GeneratorIndexOf(item);
            return index < 0 || IsRemoved(index) ? -1 : ToPosition(index);
        }

        int IList.IndexOf(object value)
        {
            return value is T item ? IndexOf(item) : -1;
        }

        public bool Contains(T item)
        {
            return IndexOf(item) >= 0;
        }

        public bool Contains(object value)
        {
            return value is T item && Contains(item);
        }

        /// <summary>
        /// Puts a removed item back at its own place and returns its position; an item already in
        /// the list stays as it is, and one the generator never made is not added (-1).
        /// </summary>
        public int Add(object value)
        {
            var item = (T)value;
            int index = GeneratorIndexOf(item);
            if (index < 0)
            {
                return -1;
            }

            if (_removed.Remove(index))
            {
                _cache[index] = item;
            }

            return ToPosition(index);
        }

        public void Add(T item)
        {
            Add((object)item);
        }

        /// <summary>
        /// As Add: the generator index of the item, not the position, fixes where it goes.
        /// </summary>
        public void Insert(int position, object value)
        {
            Add(value);
        }

        public void Insert(int position, T item)
        {
            Add(item);
        }

        public void RemoveAt(int position)
        {
            _removed.Add(ToIndex(position));
        }

        public bool Remove(T item)
        {
            int position = IndexOf(item);
            if (position < 0)
            {
                return false;
            }

            RemoveAt(position);
            return true;
        }

        public void Remove(object value)
        {
            Remove((T)value);
        }

        public void Clear()
        {
            _removed.UnionWith(Enumerable.Range(0, _cache.Length));
        }

        public IEnumerator<T> GetEnumerator()
        {
            for (int index = 0; index < _cache.Length; index++)
            {
                if (!IsRemoved(index))
                {
                    yield return ItemAt(index);
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            ((ICollection)this).CopyTo(array, arrayIndex);
        }

        void ICollection.CopyTo(Array array, int index)
        {
            foreach (T item in this)
            {
                array.SetValue(item, index++);
            }
        }

        protected bool IsRemoved(int index)
        {
            return _removed.Contains(index);
        }

        /// <summary>
        /// The item at a generator index, created and kept in its slot when first read.
        /// </summary>
        protected T ItemAt(int index)
        {
            if (_cache[index] == null)
            {
                _cache[index] = CreateItem(index);
            }

            return _cache[index];
        }

        protected virtual T CreateItem(int index)
        {
            return _generator.CreateObject(index);
        }

        /// <summary>
        /// The generator's index of an item, or -1 when the generator never made it.
        /// </summary>
        private int GeneratorIndexOf(T item)
        {
            int index = _generator.IndexOf(item);
            return index >= 0 && index < _cache.Length ? index : -1;
        }

        private int ToIndex(int position)
        {
            if (position < 0 || position >= Count)
            {
                throw new ArgumentOutOfRangeException("position");
            }

            // Each removed index at or below the one reached so far moves it one further on.
            int index = position;
            foreach (int removed in _removed)
            {
                if (removed > index)
                {
                    break;
                }

                index++;
            }

            return index;
        }

        private int ToPosition(int index)
        {
            return index - _removed.Count(removed => removed < index);
        }
    }
}
