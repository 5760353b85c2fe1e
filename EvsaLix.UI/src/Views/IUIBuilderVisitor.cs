namespace EvsaLix.UI.Views;

/// <summary>
/// Describes a UIBuilderVisitor class
/// </summary>
public interface IUIBuilderVisitor
{
    /// <summary>
    /// Visits a loader and loads it
    /// </summary>
    Task Load(IUILoaderElement loaderElement);

    /// <summary>
    /// Visits a loader and loads it
    /// </summary>
    Task Load(IUILoader uiLoader);

    /// <summary>
    /// Visits a loader and loads it
    /// </summary>
    Task Load(IRibbonUILoader ribbonUILoader);

    /// <summary>
    /// Visits a loader and preloads it
    /// </summary>
    Task PreLoad(IUILoaderElement loaderElement);

    /// <summary>
    /// Visits a loader and preloads it
    /// </summary>
    Task PreLoad(IUILoader uiLoader);

    /// <summary>
    /// Visits a loader and preloads it
    /// </summary>
    Task PreLoad(IRibbonUILoader ribbonUILoader);
}
