using NUnit.Framework;
using SearchableSelectableVirtualList;

namespace SearchableSelectableVirtualListTest
{
    [TestFixture]
    public class PagedEmployeeRepositoryTest
    {
        [Test]
        public void IndexOf()
        {
            var paged = new PagedEmployeeRepository();
            // Count is called before GetAt so the repository has loaded its first page; the index
            // lookups rely on it.
            paged.Count("");
            Assert.That(paged.IndexOf(paged.GetAt(0)), Is.EqualTo(0));
            Assert.That(paged.IndexOf(paged.GetAt(1)), Is.EqualTo(1));
        }
    }
}
