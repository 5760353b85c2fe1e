namespace EvsaLix.UI.Views;

/// <summary>
/// Describes a factory object for building viewmodel instances
/// </summary>
public interface IViewModelFactory
{
    /// <summary>
    /// Builds a viewmodel
    /// </summary>
    T BuildViewModel<T>() where T : class, IViewModel;

    /// <summary>
    /// Builds a viewmodel via Type
    /// </summary>
    /// <param name="type">The Type of view model</param>
    IViewModel BuildViewModel(Type type);
}
