using EvsaLix.UI.Configuration;
using EvsaLix.UI.Ribbon;
using EvsaLix.UI.UserInput;
namespace EvsaLix.UI.Views;

/// <summary>
/// Class interface for a UIBuilder that's used with a UILoader
/// </summary>
public interface IUIBuilder
{
    /// <summary>
    /// The persisterselector
    /// </summary>
    IPersisterSelector PersisterSelector { get; }

    /// <summary>
    /// Creates an IUserInputProvider instance that has focus of an application.
    /// </summary>
    IUserInputProvider CreateInputProvider(String? context = null);

    /// <summary>
    /// Adds an accelerator for the associated view
    /// </summary>
    void AddAccelerator(Accelerator accelerator);

    /// <summary>
    /// Builds a window attachment for a view
    /// </summary>
    IWindowAttachment AddAttachment(Type type);

    /// <summary>
    /// Adds a drop handler for a view
    /// </summary>
    IDropHandler AddDropHandler(Type type);

    /// <summary>
    /// Adds a header item
    /// </summary>
    void AddHeaderItem(IWindowHeaderItem headerItem);

    /// <summary>
    /// Adds a resource dictionary
    /// </summary>
    void AddResourceDictionary(Uri resourceUri);

    /// <summary>
    /// Adds a shutdown handler via type
    /// </summary>
    IShutdownHandler AddShutdownHandler(Type type);

    /// <summary>
    /// Adds a tooltip builder to the UI
    /// </summary>
    void AddToolTipBuilder(IToolTipBuilder toolTipBuilder);

    /// <summary>
    /// Builds a dependent view model
    /// </summary>
    T BuildViewModel<T>() where T : class, IViewModel;
}
