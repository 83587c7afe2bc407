/*
 * Lets a list read and set an item's selection state.
 */
namespace SearchableSelectableVirtualList
{
    public interface ISelectable
    {
        bool IsSelected { get; set; }
    }
}
