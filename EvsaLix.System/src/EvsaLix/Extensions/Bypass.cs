using System.Reactive.Disposables;

namespace EvsaLix.Extensions;

/// <summary>
/// Contains logic for automatically disabling hooks within a scope, this is
/// useful for implementing reentrant checks to automatically prevent uncontrolled
/// infinite recursion.
/// </summary>
public sealed class Bypass
{
    /// <summary>
    /// Non-null while any context is open; the first context creates it and the last one disposed
    /// clears it.
    /// </summary>
    private RefCountDisposable? _usageCounter;

    /// <summary>
    /// Indicates whether the mechanism should be ignored.
    /// </summary>
    public bool Ignore { get; private set; }

    /// <summary>
    /// Used to set up the ignore mechanism. The Ignore property will return true
    /// while the mechanism is being used.
    /// </summary>
    /// <returns>A new mechanism context that acts as a refcount.</returns>
    public IDisposable NewContext()
    {
        var newUseCounter = new RefCountDisposable(Disposable.Create(Reset));
        // Only the first concurrent caller installs its counter; the rest take a share of the
        // existing one.
        var existingUsageCounter = Interlocked.CompareExchange(ref _usageCounter, newUseCounter, null);
        if (existingUsageCounter is not null)
        {
            return existingUsageCounter.GetDisposable();
        }

        Ignore = true;
        var disposable = newUseCounter.GetDisposable();
        // Releases the creator's own reference, so Reset runs once every handed-out context has
        // been disposed.
        newUseCounter.Dispose();

        return disposable;
    }

    /// <summary>
    /// Runs when the reference count reaches zero, re-enabling hooks and letting the next
    /// NewContext start fresh.
    /// </summary>
    private void Reset()
    {
        Ignore = false;
        Interlocked.Exchange(ref _usageCounter, null);
    }
}
