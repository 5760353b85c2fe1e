using System.Windows.Input;
namespace EvsaLix.UI.Views;

/// <summary>
/// Describes a window header item
/// </summary>
public interface IWindowHeaderItem
{
    /// <summary>
    /// Gets the command associated with the HeaderItem
    /// </summary>
    ICommand? Command { get; }

    /// <summary>
    /// Gets the icon
    /// </summary>
    IconDescriptor Icon { get; }
}
