using System.Threading;

namespace System.Diagnostics;

/// <summary>
/// A lock named by a key that one process at a time can hold, so that only one copy of an
/// application runs; disposing releases it.
/// </summary>
public sealed class SingleInstanceApplication : IDisposable
{
    /// <summary>
    /// A semaphore rather than a mutex, since it may be released from another thread than the one
    /// that took it.
    /// </summary>
    private readonly Semaphore _semaphore;
    private bool _locked;

    /// <summary>
    /// A global key is one lock for the whole machine, otherwise one per user session.
    /// </summary>
    public SingleInstanceApplication(string key, bool global = true)
    {
        if (string.IsNullOrWhiteSpace(key))
        {
            throw new ArgumentException("Value cannot be null or whitespace.", nameof(key));
        }

        _semaphore = new Semaphore(1, 1, (global ? @"Global\" : @"Local\") + key);
    }

    /// <summary>
    /// Takes the lock without waiting; false when another instance holds it.
    /// </summary>
    public bool Lock()
    {
        _locked = _locked || _semaphore.WaitOne(0);
        return _locked;
    }

    public void Dispose()
    {
        if (_locked)
        {
            _semaphore.Release();
            _locked = false;
        }

        _semaphore.Dispose();
    }
}
