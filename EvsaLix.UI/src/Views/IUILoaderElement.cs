namespace EvsaLix.UI.Views;

/// <summary>
/// Describes a set of methods that can be used by loaders
/// </summary>
public interface IUILoaderElement
{
    /// <summary>
    /// Loads the static elements to the UI
    /// </summary>
    Task Load(IUIBuilderVisitor visitor);

    /// <summary>
    /// Loads the static elements to the UI
    /// </summary>
    Task PreLoad(IUIBuilderVisitor visitor);

    /// <summary>
    /// Unloads the static elements from the UI
    /// </summary>
    Task Unload();
}
