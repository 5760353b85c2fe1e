namespace EvsaLix.UI.Views;

/// <summary>
/// Describes an element that has a Caption
/// </summary>
public interface IWindowCaption
{
    /// <summary>
    /// Gets the caption of the Window
    /// </summary>
    String? Caption { get; }

    /// <summary>
    /// Sets the caption of the Window
    /// </summary>
    void SetCaption(String caption);
}
