using System.Collections.Generic;

namespace SearchableSelectableVirtualList
{
    /// <summary>
    /// A VirtualList whose items can be selected all at once, read yet or not: an item never read
    /// is selected exactly when SelectAllFlagOn is on.
    /// </summary>
    public class SelectableVirtualList<T> : VirtualList<T> where T : class, ISelectable
    {
        private bool _selectAllFlagOn;
        private bool _deSelectAllFlagOn;

        public SelectableVirtualList(IObjectGenerator<T> generator) : base(generator)
        {
        }

        /// <summary>
        /// Turned on, selects every item and turns DeSelectAllFlagOn off.
        /// </summary>
        public bool SelectAllFlagOn
        {
            get { return _selectAllFlagOn; }
            set
            {
                _selectAllFlagOn = value;
                if (value)
                {
                    _deSelectAllFlagOn = false;
                    SelectReadItems(true);
                }
            }
        }

        /// <summary>
        /// Turned on, deselects every item and turns SelectAllFlagOn off.
        /// </summary>
        public bool DeSelectAllFlagOn
        {
            get { return _deSelectAllFlagOn; }
            set
            {
                _deSelectAllFlagOn = value;
                if (value)
                {
                    _selectAllFlagOn = false;
                    SelectReadItems(false);
                }
            }
        }

        /// <summary>
        /// The items that are selected and not removed, in list order, as the selection stands now;
        /// items never read are not created until read from it.
        /// </summary>
        public VirtualList<T> SelectedVirtualList
        {
            get
            {
                var indexes = new List<int>();
                for (int index = 0; index < Cache.Length; index++)
                {
                    if (!IsRemoved(index) && (Cache[index] == null ? SelectAllFlagOn : Cache[index].IsSelected))
                    {
                        indexes.Add(index);
                    }
                }

                return new VirtualList<T>(new SelectedGenerator(this, indexes));
            }
        }

        public void SelectAll()
        {
            SelectAllFlagOn = true;
        }

        public void DeSelectAll()
        {
            DeSelectAllFlagOn = true;
        }

        protected override T CreateItem(int index)
        {
            T item = base.CreateItem(index);
            if (SelectAllFlagOn || DeSelectAllFlagOn)
            {
                item.IsSelected = SelectAllFlagOn;
            }

            return item;
        }

        private void SelectReadItems(bool selected)
        {
            foreach (T item in Cache)
            {
                if (item != null)
                {
                    item.IsSelected = selected;
                }
            }
        }

        /// <summary>
        /// Makes the items of SelectedVirtualList from the list's own, by their generator indexes.
        /// </summary>
        private class SelectedGenerator : IObjectGenerator<T>
        {
            private readonly SelectableVirtualList<T> _list;
            private readonly List<int> _indexes;

            public SelectedGenerator(SelectableVirtualList<T> list, List<int> indexes)
            {
                _list = list;
                _indexes = indexes;
            }

            public int Count
            {
                get { return _indexes.Count; }
            }

            public T CreateObject(int index)
            {
                return _list.ItemAt(_indexes[index]);
            }

            public int IndexOf(T item)
            {
                int index = _indexes.BinarySearch(_list.Generator.IndexOf(item));
                return index >= 0 ? index : -1;
            }
        }
    }
}
