namespace EvsaLix.UI;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using EvsaLix.Extensions;

/// <summary>
/// Defines the Component Activator.
/// </summary>
/// <seealso cref="IAsyncDisposable" />
public sealed class ComponentActivator : IAsyncDisposable
{
    /// <summary>
    /// Disposing this subject is what IsDisposed reports.
    /// </summary>
    private readonly Subject<Unit> _activated;

    /// <summary>
    /// Blocks run only on a first activation. A block added while already active waits for the next
    /// one.
    /// </summary>
    private readonly List<Func<Task<IEnumerable<IAsyncDisposable>>>> _blocks;

    private readonly Subject<Unit> _deactivated;

    private IAsyncDisposable _activationHandle = AsyncDisposable.Empty;

    /// <summary>
    /// Example: two Activate calls give 2 with the blocks run once. Disposing one handle gives 1;
    /// disposing the second gives 0 and tears down.
    /// </summary>
    private long _refCount;

    /// <summary>
    /// Initializes a new instance of the <see cref="ComponentActivator"/> class.
    /// </summary>
    public ComponentActivator()
    {
        this._blocks = [];
        this._activated = new Subject<Unit>();
        this._deactivated = new Subject<Unit>();
    }

    /// <summary>
    /// Gets a value indicating whether this instance is disposed.
    /// </summary>
    public bool IsDisposed => this._activated.IsDisposed;

    /// <summary>
    /// Gets an observable for activation events.
    /// </summary>
    public IObservable<Unit> Activated => this._activated;

    /// <summary>
    /// Gets an observable for deactivation events.
    /// </summary>
    public IObservable<Unit> Deactivated => this._deactivated;

    /// <summary>
    /// Asynchronously releases the unmanaged resources used by this instance of the <see cref="ComponentActivator" /> class.
    /// </summary>
    /// <returns>A representing the asynchronous dispose operation.</returns>
    public async ValueTask DisposeAsync()
    {
        // Dispose the activation.
        // KEEP THIS SYNC OR MAY FORGO,
        // CALL COULD INTERLEAVE WITH A
        // LATER INVOCATION.
        await Interlocked.Exchange(ref this._activationHandle, AsyncDisposable.Empty)
                .DisposeAsync()
                .ConfigureAwait(false);

        // Activation disposables are released before the subjects are disposed.
        this._activated?.Dispose();
        this._deactivated?.Dispose();
    }

    /// <summary>
    /// Activates the instance.
    /// </summary>
    /// <returns>An aggregate disposable.</returns>
    public async Task<IAsyncDisposable> Activate()
    {
        // Bump our reference counting.
        if (Interlocked.Increment(ref this._refCount) == 1)
        {
            // All blocks are started before any is awaited.
            var blockDisposables = new List<Task<IEnumerable<IAsyncDisposable>>>();
            try
            {
                blockDisposables.AddRange(this._blocks.Select(b => b()));

                // Waiting for all of them first means reading Result below does not block.
                await Task.WhenAll(blockDisposables).ConfigureAwait(false);
            }
            catch
            {
                Interlocked.Decrement(ref this._refCount);
                await new CompositeAsyncDisposable(blockDisposables.Where(t => t.Status == TaskStatus.RanToCompletion).SelectMany(t => t.Result))
                    .DisposeAsync()
                    .ConfigureAwait(false);
                throw;
            }

            // KEEP THIS SYNC OR MAY FORGO,
            // CALL COULD INTERLEAVE WITH A
            // LATER INVOCATION.
            await Interlocked.Exchange(
                   ref this._activationHandle, new CompositeAsyncDisposable(blockDisposables.SelectMany(b => b.Result)))
                .DisposeAsync()
                .ConfigureAwait(false);
            // Raised only on the transition from zero to one.
            this._activated.OnNext(Unit.Default);
        }

        // Each caller must dispose its handle once to balance its increment.
        return AsyncDisposable.Create(async () => await this.Deactivate().ConfigureAwait(false));
    }

    /// <summary>
    /// Deactivates the instance.
    /// </summary>
    /// <param name="ignoreRefCount">if set to <c>true</c> ignore the reference count and deactivate.</param>
    public async Task Deactivate(bool ignoreRefCount = false)
    {
        // An ignored reference count is reset to zero.
        if (Interlocked.Decrement(ref this._refCount) == 0 || ignoreRefCount)
        {
            if (ignoreRefCount)
            {
                Interlocked.Exchange(ref this._refCount, 0);
            }

            // Dispose.
            await Interlocked.Exchange(ref this._activationHandle, AsyncDisposable.Empty).DisposeAsync().ConfigureAwait(false);

            // OnNext on a disposed subject throws, which happens when DisposeAsync ran first.
            if (!this._deactivated.IsDisposed)
            {
                this._deactivated.OnNext(Unit.Default);
            }
        }
    }

    internal void AddActivationBlock(Func<Task<IEnumerable<IAsyncDisposable>>> block)
        => this._blocks.Add(block);
}
