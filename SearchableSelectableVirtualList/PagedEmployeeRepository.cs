using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SearchableSelectableVirtualList
{
    /// <summary>
    /// Searches the employees of the embedded Employees.csv (one "Id,Name" a line) by name and
    /// holds one page of the matches at a time.
    /// </summary>
    public class PagedEmployeeRepository
    {
        private const int PageSize = 10;
        private string _filter = "";
        private int _count;
        private int _pageStart;
        private List<Employee> _page = new List<Employee>();

        /// <summary>
        /// Sets the search to the employees whose name contains filter, ignoring case ("" or null:
        /// all), loads the first page of them and returns how many there are.
        /// </summary>
        public int Count(string filter)
        {
            _filter = filter ?? "";
            _count = Matches().Count();
            LoadPage(0);
            return _count;
        }

        public Employee GetAt(int index)
        {
            if (index < 0 || index >= _count)
            {
                throw new ArgumentOutOfRangeException("index");
            }

            if (index < _pageStart || index >= _pageStart + _page.Count)
            {
                LoadPage(index - index % PageSize);
            }

            return _page[index - _pageStart];
        }

        public int IndexOf(Employee employee)
        {
            int index = 0;
            foreach (Employee match in Matches())
            {
                if (match.Equals(employee))
                {
                    return index;
                }

                index++;
            }

            return -1;
        }

        private void LoadPage(int start)
        {
            _pageStart = start;
            _page = Matches().Skip(start).Take(PageSize).ToList();
        }

        private IEnumerable<Employee> Matches()
        {
            var assembly = typeof(PagedEmployeeRepository).Assembly;
            using (var reader = new StreamReader(assembly.GetManifestResourceStream("SearchableSelectableVirtualList.Employees.csv")))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    string[] fields = line.Split(new[] { ',' }, 2);
                    if (fields[1].IndexOf(_filter, StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        yield return new Employee(int.Parse(fields[0]), fields[1]);
                    }
                }
            }
        }
    }
}
