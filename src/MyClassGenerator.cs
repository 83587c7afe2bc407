/*
 * Supplies a fixed set of 1000 MyClass objects to the list tests, numbering IDs downward so index
 * 0 gets ID 1000 and index 999 gets ID 1.
 */
using SearchableSelectableVirtualList;

namespace SearchableSelectableVirtualListTest
{
    public class MyClassGenerator : IObjectGenerator<MyClass>
    {
        public const int ItemCount = 1000;
        private readonly int _count;        

        public MyClassGenerator()
        {
            _count = ItemCount;            
        }

        public int Count
        {
            get
            {
                return _count;
            }
        }

        public MyClass CreateObject(int index)
        {
            return new MyClass(ItemCount - index);
        }

        public int IndexOf(MyClass myObject)
        {
            // Inverts CreateObject: ID 900 maps to index 100, and any ID above 1000 gives -1.
            return (ItemCount  - myObject.ID) >= 0 ? ItemCount - myObject.ID : -1;
        }
    }
}
