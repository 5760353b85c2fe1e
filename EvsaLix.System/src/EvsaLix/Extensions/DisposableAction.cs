using System.Reactive.Disposables;

namespace EvsaLix.Extensions;

/// <summary>
/// A disposable action that allows the user to specify an *in* action when the action
/// is constructed, and a dispose call will call the out action.
/// </summary>
public sealed class DisposableAction : IDisposable
{
    private readonly IDisposable _dispose;

    /// <summary>
    /// beforeAction runs inside the constructor, after validation, so the returned object always
    /// means the in action has already run.
    /// </summary>
    private DisposableAction(Action beforeAction, IDisposable disposable)
    {
        if (beforeAction == null)
        {
            throw new ArgumentNullException(nameof(beforeAction));
        }

        _dispose = disposable ?? throw new ArgumentNullException(nameof(disposable));

        // If beforeAction throws, no instance is returned and the out action never runs.
        beforeAction();
    }

    /// <summary>
    /// Calls the Dispose method for the action, which invokes the out action.
    /// </summary>
    public void Dispose() => _dispose.Dispose();

    /// <summary>
    /// A factory to creates a new disposable action.
    /// </summary>
    /// <param name="beforeAction">The action to invoke before using block.</param>
    /// <param name="disposeAction">The action to invoke when the action is disposed.</param>
    /// <returns>A disposable action.</returns>
    public static DisposableAction Create(Action beforeAction, Action disposeAction) =>
        new(beforeAction, Disposable.Create(disposeAction));

    /// <summary>
    /// A factory to creates a new disposable action.
    /// </summary>
    /// <param name="beforeAction">The action to invoke before using block.</param>
    /// <param name="disposable">The out action to call when the action is disposed.</param>
    /// <returns>A disposable action.</returns>
    public static DisposableAction Create(Action beforeAction, IDisposable disposable) =>
        new(beforeAction, disposable);
}
