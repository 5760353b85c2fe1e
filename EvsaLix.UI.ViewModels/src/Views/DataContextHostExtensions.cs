namespace EvsaLix.UI.Views;

/// <summary>
/// Provides extension methods for working with data context host objects.
/// </summary>
public static class DataContextHostExtensions
{
    /// <summary>
    /// Performs an action on the data context of a data context host object.
    /// </summary>
    /// <typeparam name="T">The type of the data context.</typeparam>
    /// <param name="host">The data context host object.</param>
    /// <param name="action">The action to perform on the data context.</param>
    /// <exception cref="System.ArgumentNullException">
    /// Thrown when the <paramref name="action"/> parameter is <c>null</c>.
    /// </exception>
    public static void PerformOnDataContext<T>(this IDataContextHost host, Action<T> action) where T : class
    {
        if (action == null)
        {
            throw new ArgumentNullException(nameof(action));
        }

        // The cast and null checks happen inside GetViewModel, so the action only ever receives a
        // non-null instance of T.
        var viewModel = GetViewModel<T>(host);
        action(viewModel);
    }

    /// <summary>
    /// Performs a function on the data context of a <see cref="IDataContextHost"/> instance and returns the result.
    /// </summary>
    /// <typeparam name="TViewModel">The type of the data context.</typeparam>
    /// <typeparam name="TResult">The type of the result.</typeparam>
    /// <param name="host">The <see cref="IDataContextHost"/> instance.</param>
    /// <param name="function">The function to perform on the data context.</param>
    /// <returns>The result of the function performed on the data context.</returns>
    public static TResult PerformOnDataContext<TViewModel, TResult>(this IDataContextHost host,
        Func<TViewModel, TResult> function) where TViewModel : class
    {
        if (function == null)
        {
            throw new ArgumentNullException(nameof(function));
        }

        var viewModel = GetViewModel<TViewModel>(host);
        return function(viewModel);
    }

    /// <summary>
    /// Attempts to perform an action on the data context of a given <see cref="IDataContextHost"/> instance.
    /// </summary>
    /// <typeparam name="T">The type of the data context.</typeparam>
    /// <param name="host">The <see cref="IDataContextHost"/> instance.</param>
    /// <param name="action">The action to perform on the data context.</param>
    /// <returns><c>true</c> if the action was successfully performed on the data context; otherwise, <c>false</c>.</returns>
    public static bool TryPerformOnDataContext<T>(this IDataContextHost host, Action<T> action) where T : class
    {
        if (action == null)
        {
            throw new ArgumentNullException(nameof(action));
        }

        // Every exception is swallowed, including one thrown by the action itself after it has
        // partly run, so false does not mean the action never started.
        try
        {
            var viewModel = GetViewModel<T>(host);
            action(viewModel);
            return true;
        }
#pragma warning disable CA1031
        catch (Exception)
        {
            return false;
        }
#pragma warning restore CA1031
    }

    /// <summary>
    /// Throws ArgumentNullException for a null host, InvalidOperationException when the data
    /// context is null, and InvalidCastException when it is not a T.
    /// </summary>
    private static T GetViewModel<T>(IDataContextHost host) where T : class
    {
        if (host == null)
        {
            throw new ArgumentNullException(nameof(host));
        }

        Func<object> getDataContext = () => host.DataContext;

        // Hosts bound to a dispatcher are read through Dispatcher.Invoke, which blocks the calling
        // thread until the dispatcher runs the read.
        if (host is IDispatcherProtected dispatcherProtected)
        {
            getDataContext = () => dispatcherProtected.Dispatcher.Invoke(() => host.DataContext);
        }

        var dataContext = getDataContext();
        // A null data context is reported separately from a wrong type.
        if (dataContext == null)
        {
            throw new InvalidOperationException("There is not data context to use.");
        }

        if (dataContext is not T viewModel)
        {
            throw new InvalidCastException("The data context is not of the specified type.");
        }

        return viewModel;
    }
}
