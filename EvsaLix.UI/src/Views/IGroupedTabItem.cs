namespace EvsaLix.UI.Views;

/// <summary>
/// A tab item whose content is a set of named view groups.
/// </summary>
public interface IGroupedTabItem : ITabItem, IGroupedView
{
}
