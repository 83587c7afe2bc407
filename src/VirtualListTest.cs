/*
 * Tests VirtualList over the 1000 generated MyClass items, where index i starts as ID 1000 − i.
 * Items are created lazily into Cache on first read, and removals shift later indexes down. Add,
 * Insert and the setter put a removed item back at the slot its ID maps to; Add rejects items with
 * no slot. Each test starts from a fresh list, and several check the IDs at and around index 100
 * after a change.
 */
namespace SearchableSelectableVirtualListTest   
{
    using System;
    using System.Collections.Generic;
    using NUnit.Framework;
    using SearchableSelectableVirtualList;

    [TestFixture]
    public class VirtualListTest : AssertionHelper
    {
        /// <summary>
        /// Index 100 starts as ID 900.
        /// </summary>
        private const int MyPosition = 100;
        private VirtualList<MyClass> _list;

        [SetUp] 
        public void SetUp() 
        { 
            _list = new VirtualList<MyClass>(new MyClassGenerator());         
        }

        [TearDown]
        public void TearDown()
        {
            _list = null;            
        }

        [Test]
        public void LazyLoadNoLoad()
        {
            // The cache has one slot per generated item, and every slot stays null until that
            // index is read.
            Expect(_list.Cache.Length, EqualTo(1000));

            Expect(_list.Cache[0], Null);
            Expect(_list.Cache[99], Null);            
            Expect(_list.Cache[999], Null);
        }

        [Test]
        public void LazyLoadLoad()
        {
            Expect(_list.Cache.Length, EqualTo(1000));
            LoadFirstElement();

            Expect(_list.Cache[0], Not.Null);
            Expect(_list.Cache[1], Null);
        }

        private void LoadFirstElement()
        {
            // Reading index 0 fills that cache slot alone.
            var test = _list[0];
        }

        [Test]
        public void BasicProperties()
        {
            Expect(_list.IsFixedSize, False);            
            Expect(_list.IsReadOnly, False);
            Expect(_list.IsSynchronized, False);
        }

        [Test]
        public void BasicAccessors()
        {            
            Assert.That(_list.Count, Is.EqualTo(1000));
            var element = _list[MyPosition];
            Expect(element.ID, EqualTo(900));

            Expect(_list.IndexOf(element), EqualTo(MyPosition));
        }

        [Test]
        public void RemoveStrongMe()
        {
            RemoveMeAt(MyPosition);

            // With ID 900 gone, index 100 shows the next item, ID 899.
            Expect(_list[MyPosition].ID, EqualTo(899));
        }

        [Test]
        public void RemoveWeakMe()
        {
            RemoveMeAt(MyPosition);

            Expect(_list[MyPosition].ID, EqualTo(899));
        }

        [Test]
        public void RemoveAtMe()
        {
            // Removing index 100 itself: 99 keeps ID 901, while 100 and 101 move up to 899 and
            // 898.
            ExpectRemoveAt(901, 899, 898, 0);
        }
        
        [Test]
        public void RemoveAtBeforeMe()
        {
            // Removing index 50 shifts everything after it: index 99 now holds ID 900, and 100 and
            // 101 hold 899 and 898.
            ExpectRemoveAt(900, 899, 898, - 50);
        }
        
        [Test]
        public void RemoveAtAfterMe()
        {
            // Removing index 150 leaves indexes 99 to 101 unchanged.
            ExpectRemoveAt(901, 900, 899, 50);
        }

        /// <summary>
        /// Confirms ID 900 at index 100, removes at 100 + distanceFromMe, then checks the count and
        /// the IDs at 99, 100 and 101.
        /// </summary>
        private void ExpectRemoveAt(int expectLeftNeighbourId, int expectedNewID, int expectRightNeighbourId, int distanceFromMe)
        {
            Expect(_list[MyPosition].ID, EqualTo(900));
            _list.RemoveAt(MyPosition + distanceFromMe);
            Assert.That(_list.Count, Is.EqualTo(999));

            Expect(_list[99].ID, EqualTo(expectLeftNeighbourId));
            Expect(_list[MyPosition].ID, EqualTo(expectedNewID));
            Expect(_list[101].ID, EqualTo(expectRightNeighbourId));
        }

        [Test]
        public void InsertStrongMe()
        {
            var me = RemoveMeAt(MyPosition);

            _list.Insert(MyPosition, me);
            Expect(_list[MyPosition].ID, EqualTo(900));
        }

        [Test]
        public void InsertWeakMe()
        {
            object me = RemoveMeAt(MyPosition);

            // The object-typed Insert overload, restoring ID 900 to index 100.
            _list.Insert(MyPosition, me);
            Expect(_list[MyPosition].ID, EqualTo(900));
        }

        [Test]
        public void InsertDuplicatedMe()
        {
            MyClass me = _list[MyPosition];

            // Inserting an item already in the list still leaves ID 900 at index 100.
            _list.Insert(MyPosition, me);
            Expect(_list[MyPosition].ID, EqualTo(900));
        }

        [Test]
        public void Contains()
        {
            object me = _list[MyPosition];
            Expect(_list.Contains(me), True);
        }

        [Test]
        public void ContainsRemovedItem()
        {
            object me = _list[MyPosition];
            _list.Remove(me);
            Expect(_list.Contains(me), False);
        }
          
        [Test]
        public void NotContains()
        {
            // This ID is far above 1000, so the generator has no slot for it.
            var fake = new MyClass(9999999);

            Expect(_list.Contains(fake), False);
        }

        [Test]
        public void IndexOfInRange()
        {
            var fake = new MyClass(10);

            // ID 10 maps to 1000 − 10 = 990.
            Expect(_list.IndexOf(fake), EqualTo(990));
        }

        [Test]
        public void IndexOfOutofRange()
        {
            var fake = new MyClass(999999);

            Expect(_list.IndexOf(fake), EqualTo(-1));
        }

        [Test]
        public void IndexOfRemoveItem()
        {
            var fake = new MyClass(10);
            // Removal matches by ID, so a new MyClass(10) removes the generated item with ID 10.
            _list.Remove(fake);
            Expect(_list.IndexOf(fake), EqualTo(-1));
        }

        [Test]
        public void AddStrongMe()
        {
            MyClass me = RemoveMeAt(MyPosition);

            // After the removal Count is 999, yet Add puts the item back at index 100 rather than
            // at the end.
            _list.Add(me);
            Expect(_list[MyPosition].ID, EqualTo(900));
        }
                
        [Test]
        public void AddWeakMe()
        {
            object me = RemoveMeAt(MyPosition);

            int position = _list.Add(me);
            Expect(_list[MyPosition].ID, EqualTo(900));
            // The object-typed Add returns the index the item went back to.
            Expect(position, EqualTo(MyPosition));
        }

        [Test]
        public void DoNotAddNewWeakMe()
        {
            object me = new MyClass(9999);

            // ID 9999 has no slot, so Add returns -1 and Count stays 1000.
            int position = _list.Add(me);
            Assert.That(_list.Count, Is.EqualTo(1000));
            Expect(position, EqualTo(-1));
        }

       [Test]
        public void DoNotAddNewStrongMe()
        {
            MyClass me = new MyClass(9999);

            _list.Add(me);
            Assert.That(_list.Count, Is.EqualTo(1000));            
        }

        private MyClass RemoveMeAt(int position)
        {
            MyClass objectToRemoveAt = _list[position];
            _list.Remove(objectToRemoveAt);
            // Asserts ID 899 at the position, so this helper only fits index 100.
            Expect(_list[position].ID, EqualTo(899));
            return objectToRemoveAt;
        }

        [Test]
        public void Clear()
        {
            _list.Clear();
            Assert.That(_list.Count, Is.EqualTo(0));
        }

        [Test]
        public void Accessor()
        {
            var me = RemoveMeAt(MyPosition);

            // Setting index 100 to the removed item restores ID 900 there.
            _list[MyPosition] = me;
            Expect(_list[MyPosition].ID, EqualTo(900));            
        }

        [Test]
        public void AdjustIndex0()
        {
            // With no removals, index 2 is ID 1000 − 2 = 998.
            Expect(_list[2].ID, EqualTo(998));
        }

        [Test]
        public void AdjustIndex1()
        {
            _list.RemoveAt(0);
            Expect(_list[0].ID, EqualTo(999));
            Expect(_list[1].ID, EqualTo(998));
            Expect(_list[2].ID, EqualTo(997));
        }

        [Test]
        public void AdjustIndex2()
        {
            // Each index counts in the list left by the previous removal, so these remove IDs
            // 1000, 998, 995, 992 and 990 in turn, leaving 999, 997, 996 first.
            _list.RemoveAt(0);
            _list.RemoveAt(1);
            _list.RemoveAt(3);
            _list.RemoveAt(5);
            _list.RemoveAt(6);

            Expect(_list[0].ID, EqualTo(999));
            Expect(_list[1].ID, EqualTo(997));
            Expect(_list[2].ID, EqualTo(996));
        }

        [Test]
        public void PositionsAfterRemovals()
        {
            _list.RemoveAt(0);
            _list.Remove(new MyClass(950));

            // ID 900 is at index 100; the two removals before it move it to position 98, and ID 950
            // goes back to index 50, position 49.
            Expect(_list.IndexOf(new MyClass(900)), EqualTo(98));
            Expect(_list.Add((object)new MyClass(950)), EqualTo(49));
            Assert.That(() => _list[999], Throws.TypeOf<ArgumentOutOfRangeException>());
        }

        [Test]
        public void Enumerator()
        {
            IEnumerator<MyClass> enumerator = _list.GetEnumerator();

            if (enumerator.Current != null)
            {
                // Checked only when Current is not null; ID 1000 is the first item.
                Expect(enumerator.Current.ID, EqualTo(1000));                
            }

            enumerator.MoveNext();
            if (enumerator.Current != null)
            {
                Expect(enumerator.Current.ID, EqualTo(1000));
            }
        }        
    }

    /// <summary>
    /// Equality and the hash code use ID alone, so a separately built MyClass with the same ID
    /// counts as the same item; the IndexOf, Contains and Remove tests rely on this.
    /// </summary>
    public class MyClass : ISelectable
    {
        private int _myID;
        private bool _selected;
        private bool _removed;

        public MyClass(int id)
        {
            ID = id;
        }

        public int ID
        {
            get { return _myID; }
            set { _myID = value; }
        }

        public bool IsSelected
        {
            get { return _selected; }
            set { _selected = value; }
        }

        public bool HasRemoved
        {
            get { return _removed; }
            set { _removed = value; }
        }

        public bool Equals(MyClass myobject)
        {
            // A null argument gives false, and IsSelected and HasRemoved play no part.
            return myobject != null && ID == myobject.ID;
        }

        public override bool Equals(object myobject)
        {
            // Through the as cast, any argument that is not a MyClass arrives as null and gives
            // false.
            return Equals(myobject as MyClass);
        }

        public override int GetHashCode() {
            // Equal IDs give equal hash codes, matching Equals.
            return ID;
        }
    }
}
