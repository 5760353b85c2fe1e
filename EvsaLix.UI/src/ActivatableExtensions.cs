namespace EvsaLix.UI;

using EvsaLix.Extensions;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

/// <summary>
/// Defines the IActivatable extensions.
/// </summary>
public static class ActivatableExtensions
{
    /// <summary>
    /// Activates the specified activatable item with another activatable.
    /// </summary>
    /// <param name="item">The item.</param>
    /// <param name="other">The other.</param>
    public static void ActivateWith(
        this IActivatable item,
        IActivatable other)
    {
        // Weakly hold reference to counterpart.
        var counterpart = new WeakReference<IActivatable>(other);

        // The block runs each time other goes from zero to one activation, not immediately.
        other.WhenActivated(
            async disposables =>
            {
                // Activation is skipped if other has been collected.
                if (!counterpart.TryGetTarget(out var otherComponent))
                {
                    return;
                }

                if (otherComponent?.Activator == null)
                {
                    return;
                }

                // Ensure the object is not disposed.
                if (otherComponent.Activator.IsDisposed)
                {
                    return;
                }

                // Covers components that report disposal through their own interfaces rather than
                // through the activator.
                if (otherComponent is INotifyDisposed { IsDisposed: true }
                 or INotifyAsyncDisposed { IsDisposed: true })
                {
                    return;
                }

                // The handle joins other's disposables, so item is deactivated once when other
                // deactivates.
                await disposables.AddDisposable(await item.Activator.Activate().ConfigureAwait(false)).ConfigureAwait(false);
            });
    }

    /// <summary>
    /// Executes the block when the activatable has become activated.
    /// </summary>
    /// <param name="item">The item.</param>
    /// <param name="block">The block.</param>
    /// <exception cref="ArgumentNullException">item.</exception>
    public static void WhenActivated(
        this IActivatable item,
        Func<Task<IEnumerable<IAsyncDisposable>>> block)
    {
        if (item == null)
        {
            throw new ArgumentNullException(nameof(item));
        }

        // The block runs at the next first activation of item, not now.
        item.Activator.AddActivationBlock(block);
    }

    /// <summary>
    /// Executes the block when the activatable has become activated.
    /// </summary>
    /// <param name="item">The item.</param>
    /// <param name="block">The block.</param>
    /// <exception cref="ArgumentNullException">item.</exception>
    public static void WhenActivated(
        this IActivatable item,
        Func<CompositeAsyncDisposable, Task> block)
    {
        if (item == null)
        {
            throw new ArgumentNullException(nameof(item));
        }

        item.Activator.AddActivationBlock(
            async () =>
            {
                // A fresh composite is made per activation, so disposables from an earlier
                // activation are not reused.
                var disposables = new CompositeAsyncDisposable();

                try
                {
                    await block(disposables).ConfigureAwait(false);
                }
                catch
                {
                    // What the block added before it threw is released, as no handle returns it.
                    await disposables.DisposeAsync().ConfigureAwait(false);
                    throw;
                }

                // Returned as the single disposable, so everything the block added is disposed on
                // deactivation.
                return [disposables];
            });
    }
}
