/*
 * Holds an employee's Id and name; equality and the hash code both rest on Id alone, so an
 * employee made again from the same Id is found as the same item.
 */
namespace SearchableSelectableVirtualList
{
    /// <summary>
    /// An employee; two are equal when their Ids are.
    /// </summary>
    public class Employee
    {
        public Employee(int id, string name)
        {
            Id = id;
            Name = name;
        }

        public int Id { get; private set; }

        public string Name { get; private set; }

        public bool Equals(Employee employee)
        {
            return employee != null && Id == employee.Id;
        }

        public override bool Equals(object employee)
        {
            return Equals(employee as Employee);
        }

        public override int GetHashCode()
        {
            // The Id serves as the hash, so equal employees hash alike.
            return Id;
        }
    }
}
