using System.Windows;
namespace EvsaLix.UI.Views;

/// <summary>
/// Describes an object that allows wrapping of an underlying Window object to allow
/// for more user-friendly iteraction with the Window.
/// </summary>
public interface IWindowWrapper
{
    /// <summary>
    /// Gets the Window being wrapped
    /// </summary>
    Window? GetWrappedWindow();

    /// <summary>
    /// Sets the Window being wrapped.
    /// </summary>
    void SetWrappedWindow(Window window);
}
