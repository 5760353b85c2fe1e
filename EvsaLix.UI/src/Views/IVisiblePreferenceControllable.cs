namespace EvsaLix.UI.Views;

/// <summary>
/// Describes an element that controls whether or not the element is visible and if that preferece is allowed
/// </summary>
public interface IVisiblePreferenceControllable
{
    /// <summary>
    /// Gets or sets whether or not the preferred visibility is allowed and will change IsVisible
    /// </summary>
    Boolean AllowPreferredVisibility { get; set; }

    /// <summary>
    /// Allows preference visibility changes
    /// </summary>
    IObservable<Boolean> AllowPreferredVisibilityChange { get; }
}
