using EvsaLix.UI.Docking;
using EvsaLix.UI.Templating;

namespace EvsaLix.UI.Views;

/// <summary>
/// Describes the WorkspaceBuilder
/// </summary>
public interface IWorkspaceBuilder
{
    /// <summary>
    /// Builds a workspace
    /// </summary>
    Task<IAsyncDisposable> BuildWorkspace<T>(String name, T viewModel, Func<IWorkspaceBuilder<T>, Task> buildAction) where T : class, IViewModel;

    /// <summary>
    /// Builds a workspace
    /// </summary>
    Task<IAsyncDisposable> BuildWorkspace<T>(String name, Func<IWorkspaceBuilder<T>, Task> buildAction) where T : class, IViewModel;
}

/// <summary>
/// Describes an IWorkspace
/// </summary>
public interface IWorkspaceBuilder<T> where T : class, IViewModel
{
    /// <summary>
    /// Configures the content
    /// </summary>
    IWorkspaceBuilder<T> ConfigureContent(Action<T> contentAction);

    /// <summary>
    /// Configures the workspace from the builder
    /// </summary>
    IWorkspaceBuilder<T> ConfigureWorkspace(Action<IWorkspace<T>> workspaceAction);

    /// <summary>
    /// Determines if the workspace is to be shown
    /// </summary>
    IWorkspaceBuilder<T> Show();

    /// <summary>
    /// Sets the caption of the workspace
    /// </summary>
    IWorkspaceBuilder<T> WithCaption(String caption);

    /// <summary>
    /// Sets enabled property from an observable trigger
    /// </summary>
    IWorkspaceBuilder<T> TriggerEnabled(IObservable<bool> enabledTrigger);

    /// <summary>
    /// Sets visibility trigger from an observable
    /// </summary>
    IWorkspaceBuilder<T> TriggerVisibility(IObservable<bool> visibilityTrigger);

    /// <summary>
    /// Sets the template for the uitemplate
    /// </summary>
    IWorkspaceBuilder<T> WithTemplate(IDataTemplateProvider uiTemplate);

    /// <summary>
    /// Runs the action if its created
    /// </summary>
    Task<IWorkspaceBuilder<T>> IfCreated(Func<IWorkspaceBuilder<T>, Task> createdAction);
}
