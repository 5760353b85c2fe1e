namespace EvsaLix.UI.Views;

/// <summary>
/// Describes a ViewFactory
/// </summary>
public interface IViewFactory
{
    /// <summary>
    /// Builds an attachment
    /// </summary>
    T BuildAttachment<T>() where T : class, IWindowAttachment;

    /// <summary>
    /// Builds an attachment
    /// </summary>
    IWindowAttachment BuildAttachment(Type type);

    /// <summary>
    /// Builds a drop handler
    /// </summary>
    T BuildDropHandler<T>() where T : class, IDropHandler;

    /// <summary>
    /// Builds a drop handler
    /// </summary>
    IDropHandler BuildDropHandler(Type type);

    /// <summary>
    /// Builds a shutdown handler
    /// </summary>
    T BuildShutdownHandler<T>() where T : class, IShutdownHandler;

    /// <summary>
    /// Builds a shutdown handler
    /// </summary>
    IShutdownHandler BuildShutdownHandler(Type type);
}
