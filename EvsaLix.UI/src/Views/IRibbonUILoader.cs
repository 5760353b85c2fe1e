namespace EvsaLix.UI.Views;

/// <summary>
/// Describes a UILoader with specific interactions on a Ribbon
/// </summary>
public interface IRibbonUILoader : IUILoaderElement
{
    /// <summary>
    /// Defines the Load method for IRibbonUILoader as well as being part of IUILoaderElement
    /// </summary>
    Task Load(IRibbonUIBuilder builder);

    /// <summary>
    /// Defines the PreLoad method for IRibbonUILoader as well as being part of IUILoaderElement
    /// </summary>
    Task PreLoad(IRibbonUIBuilder builder);
}
