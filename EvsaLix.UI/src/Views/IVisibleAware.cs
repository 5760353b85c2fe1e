namespace EvsaLix.UI.Views;

/// <summary>
/// Describes an element that has visibility aware
/// </summary>
public interface IVisibleAware
{
    /// <summary>
    /// Determines if the item is visible.
    /// </summary>
    Boolean IsVisible { get; set; }

    /// <summary>
    /// Triggers when IsVisible changes
    /// </summary>
    IObservable<Boolean> VisibleChange { get; }
}
