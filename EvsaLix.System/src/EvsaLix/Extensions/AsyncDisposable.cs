namespace System;

/// <summary>
/// Creates <see cref="IAsyncDisposable"/> instances from actions.
/// </summary>
public static class AsyncDisposable
{
    /// <summary>
    /// A disposable that does nothing.
    /// </summary>
    public static IAsyncDisposable Empty { get; } = Create(0, _ => new ValueTask());

    /// <summary>
    /// Creates a disposable that runs the dispose action on the state once, at the first dispose.
    /// </summary>
    public static IAsyncDisposable Create<TState>(TState state, Func<TState, ValueTask> dispose) =>
        new ActionAsyncDisposable<TState>(state, dispose);

    /// <summary>
    /// Creates a disposable that runs the dispose action once, at the first dispose.
    /// </summary>
    public static IAsyncDisposable Create(Func<ValueTask> dispose) => Create(dispose, d => d());

    private sealed class ActionAsyncDisposable<TState>(TState state, Func<TState, ValueTask> dispose) : IAsyncDisposable
    {
        private int _isDisposed;

        public ValueTask DisposeAsync() =>
            Interlocked.Exchange(ref _isDisposed, 1) == 0 ? dispose(state) : new ValueTask();
    }
}
