using EvsaLix.Extensions.ValueTypes;
using EvsaLix.UI.Ribbon.Backstage;
using EvsaLix.UI.Templating;
namespace EvsaLix.UI.Views;

/// <summary>
/// Describes an IViewGroupBuilder
/// </summary>
public interface IViewGroupBuilder<out T> where T : class, IViewModel
{
    /// <summary>
    /// Configures content from builder
    /// </summary>
    IViewGroupBuilder<T> ConfigureContent(Action<T> contentAction);

    /// <summary>
    /// Configures the group from builder
    /// </summary>
    IViewGroupBuilder<T> ConfigureGroup(Action<IViewGroup<T>> groupAction);

    /// <summary>
    /// Triggers the group enabled through an observable
    /// </summary>
    IViewGroupBuilder<T> TriggerEnabled(IObservable<Boolean> enabledObservable);

    /// <summary>
    /// Triggers the group visibility through an observable
    /// </summary>
    IViewGroupBuilder<T> TriggerVisibility(IObservable<Boolean> visibilityObservable);

    /// <summary>
    /// Runs when group is disabled
    /// </summary>
    IViewGroupBuilder<T> WhenDisabled(Action disabledAction);

    /// <summary>
    /// Runs when the group is enabled
    /// </summary>
    IViewGroupBuilder<T> WhenEnabled(Action enabledAction);

    /// <summary>
    /// Runs when the view is hidden
    /// </summary>
    IViewGroupBuilder<T> WhenHidden(Action hiddenAction);

    /// <summary>
    /// Runs when the view is shown
    /// </summary>
    IViewGroupBuilder<T> WhenShown(Action shownAction);

    /// <summary>
    /// Sets the caption of the view
    /// </summary>
    IViewGroupBuilder<T> WithCaption(String caption);

    /// <summary>
    /// Sets the sort order of the view
    /// </summary>
    IViewGroupBuilder<T> WithSortOrder(Int32 sortOrder);

    /// <summary>
    /// Sets the sort order of the view
    /// </summary>
    IViewGroupBuilder<T> WithSortOrder(SortOrder sortOrder);

    /// <summary>
    /// Sets the WithTemplate via a datatemplate
    /// </summary>
    IViewGroupBuilder<T> WithTemplate(IDataTemplateProvider templateScope);
}
