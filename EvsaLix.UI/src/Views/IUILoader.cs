namespace EvsaLix.UI.Views;

/// <summary>
/// Describes a UILoader that can interact with a UI
/// </summary>
public interface IUILoader : IUILoaderElement
{
    /// <summary>
    /// Defines the Load method for IUILoader as well as being part of IUILoaderElement
    /// </summary>
    Task Load(IUIBuilder builder);

    /// <summary>
    /// Defines the PreLoad method for IUILoader as well as being part of IUILoaderElement
    /// </summary>
    Task PreLoad(IUIBuilder builder);
}
