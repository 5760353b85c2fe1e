namespace EvsaLix.UI;

using System;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using EvsaLix.Extensions;

/// <summary>
/// Defines the <see cref="SubscribableHelper"/>.
/// </summary>
/// <seealso cref="System.IDisposable" />
public sealed class SubscribableHelper : IDisposable, IAsyncSubscribable, ISubscribable
{
    /// <summary>
    /// One permit serializes Subscribe and Unsubscribe. It is not reentrant, so the delegates must
    /// not call back into either method.
    /// </summary>
    private readonly SemaphoreSlim _lock = new(1, 1);

    private readonly BehaviorSubject<bool> _subject;

    private readonly Func<Task> _subscribe;

    private readonly Func<Task> _unsubscribe;

    /// <summary>
    /// Initializes a new instance of the <see cref="SubscribableHelper"/> class.
    /// </summary>
    /// <param name="subscribe">The subscribe.</param>
    /// <param name="unsubscribe">The unsubscribe.</param>
    public SubscribableHelper(
        Func<Task> subscribe,
        Func<Task> unsubscribe)
    {
        this._subscribe = subscribe ?? throw new ArgumentNullException(nameof(subscribe));
        this._unsubscribe = unsubscribe ?? throw new ArgumentNullException(nameof(unsubscribe));
        // Starts false so a new observer immediately receives the current state.
        this._subject = new BehaviorSubject<bool>(false);
    }

    /// <summary>
    /// Gets an observable to notify of changes to the IsSubscribed property.
    /// </summary>
    public IObservable<bool> IsSubscribedChange => this._subject;

    /// <summary>
    /// Gets whether the subscribable is subscribed.
    /// </summary>
    public bool IsSubscribed { get; private set; }

    /// <summary>
    /// Subscribes this instance.
    /// </summary>
    /// <returns>Task.</returns>
    public async Task Subscribe()
    {
        using var _ = await this._lock.WaitAsyncAsDisposable().ConfigureAwait(false);
        // Repeated calls are no-ops, so the delegate runs once per transition.
        if (this.IsSubscribed)
        {
            return;
        }

        // If this throws, the state stays unsubscribed and nothing is published.
        await this._subscribe().ConfigureAwait(false);

        this.IsSubscribed = true;
        this._subject.OnNext(true);
    }

    void ISubscribable.Unsubscribe()
        => AsyncHelper.RunSync(this.Unsubscribe);

    void ISubscribable.Subscribe()
        => AsyncHelper.RunSync(this.Subscribe);

    /// <summary>
    /// Unsubscribes this instance.
    /// </summary>
    /// <returns>Task.</returns>
    public async Task Unsubscribe()
    {
        using var _ = await this._lock.WaitAsyncAsDisposable().ConfigureAwait(false);
        if (!this.IsSubscribed)
        {
            return;
        }

        await this._unsubscribe().ConfigureAwait(false);

        this.IsSubscribed = false;
        this._subject.OnNext(false);
    }

    /// <inheritdoc />
    public void Dispose()
    {
        ((ISubscribable)this).Unsubscribe();
        // The unsubscribe above runs first, so the final false is published while the subject is
        // still open.
        this._subject?.Dispose();
    }
}
