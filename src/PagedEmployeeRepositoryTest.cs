/*
 * Checks PagedEmployeeRepository lookups both on the whole set and on a case-insensitive name
 * search whose results span more than one page.
 */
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
            // Count runs before any GetAt here; the search test likewise calls Count with its term
            // first.
            paged.Count("");
            Assert.That(paged.IndexOf(paged.GetAt(0)), Is.EqualTo(0));
            Assert.That(paged.IndexOf(paged.GetAt(1)), Is.EqualTo(1));
        }

        [Test]
        public void SearchReadPastFirstPage()
        {
            var paged = new PagedEmployeeRepository();
            // Employees.csv holds 14 names with "son" in them, in any case; pages hold 10.
            Assert.That(paged.Count("SON"), Is.EqualTo(14));
            var employee = paged.GetAt(12);
            Assert.That(employee.Name, Does.Contain("son"));
            Assert.That(paged.IndexOf(employee), Is.EqualTo(12));
            // No "son" appears in this name, so it is outside the search results.
            Assert.That(paged.IndexOf(new Employee(2, "Bruno Keller")), Is.EqualTo(-1));
            // With 14 matches the valid indexes are 0 to 13.
            Assert.That(() => paged.GetAt(14), Throws.TypeOf<System.ArgumentOutOfRangeException>());
        }
    }
}
