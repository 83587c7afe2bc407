/*
 * Tests selection over a SelectableVirtualList of the 1000 generated items. SelectAll and
 * DeSelectAll set every item's flag, while SelectAllFlagOn and DeSelectAllFlagOn are exclusive
 * flags. SelectedVirtualList is expected to hold only items still present and still selected, so
 * its count drops with both removals and single deselections.
 */
namespace SearchableSelectableVirtualListTest
{
    using System;
    using NUnit.Framework;
    using SearchableSelectableVirtualList;

    [TestFixture]
    public class SelectableVirtualListTest : AssertionHelper
    {
        private SelectableVirtualList<MyClass> _list;

        [SetUp]
        public void SetUp()
        {
            // A fresh list per test, so no selection or removal carries over between tests.
            _list = new SelectableVirtualList<MyClass>(new MyClassGenerator());
        }

        [TearDown]
        public void TearDown()
        {
            _list = null;
        }

        [Test]
        public void SelectedVirtualListSelectAll()
        {            
            _list.SelectAll();
            _list.RemoveAt(0);
            // After RemoveAt(0) the list has 999 items, so the last is at 998.
            _list.RemoveAt(998);
            // Both removed items were selected, so 1000 − 2 leaves 998.
            Assert.That(_list.SelectedVirtualList.Count, Is.EqualTo(998));
        }

        [Test]
        public void SelectedVirtualListLeavesOutDeSelected()
        {
            _list.SelectAll();
            _list[0].IsSelected = false;
            Assert.That(_list.SelectedVirtualList.Count, Is.EqualTo(999));
            // Deselecting index 0 (ID 1000) makes ID 999 the first selected item.
            Expect(_list.SelectedVirtualList[0].ID, EqualTo(999));
        }

        [Test]
        public void SelectedVirtualListDeSelectAll()
        {
            _list.SelectAll();
            _list.DeSelectAll();
            Assert.That(_list.SelectedVirtualList.Count, Is.EqualTo(0));
        }

        [Test]
        public void SelectedAllFlagOn()
        {
            _list.SelectAllFlagOn = true;
            // Turning one flag on must turn the other off.
            Expect(_list.DeSelectAllFlagOn, False);
            Expect(_list.SelectAllFlagOn, True);
        }

        [Test]
        public void DeSelectedAllFlagOn()
        {
            _list.DeSelectAllFlagOn = true;
            Expect(_list.SelectAllFlagOn, False);
            Expect(_list.DeSelectAllFlagOn, True);
        }        

        [Test]
        public void SelectDeSelectSeveralTimes()
        {
            // Reuses the two flag tests in a row to check that switching back and forth, or
            // repeating the same switch, keeps the flags exclusive.
            SelectedAllFlagOn();
            DeSelectedAllFlagOn();
            SelectedAllFlagOn();
            DeSelectedAllFlagOn();
            DeSelectedAllFlagOn();
            SelectedAllFlagOn();
        }

        [Test]
        public void SelectAll()
        {            
            Expect(_list[0].IsSelected, False);
            _list.SelectAll();
            Expect(_list[0].IsSelected, True);            
            // Index 999 is the last of the 1000 items, so the whole range is covered.
            Expect(_list[999].IsSelected, True);
        }

        [Test]
        public void SelectAllDeSelectOne()
        {
            SelectAll();
            _list[0].IsSelected = false;
            Expect(_list[0].IsSelected, False);
            Expect(_list[1].IsSelected, True);
            Expect(_list[999].IsSelected, True);
        }

        [Test]
        public void DeSelectAll()
        {
            _list[0].IsSelected = true;
            _list.DeSelectAll();
            Expect(_list[0].IsSelected, False);
            Expect(_list[999].IsSelected, False);
        }

        [Test]
        public void RemoveFirstTwoFirstThenSelectAll()
        {
            _list.RemoveAt(0);
            // After the first removal, index 1 holds what was index 2, so IDs 1000 and 998 go and
            // 998 items stay selected.
            _list.RemoveAt(1);
            _list.SelectAllFlagOn = true;
            Assert.That(_list.SelectedVirtualList.Count, Is.EqualTo(998));
        }
    }
}
