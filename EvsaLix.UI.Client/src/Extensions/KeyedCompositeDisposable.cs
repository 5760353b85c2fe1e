/*
 * Keeps a list of disposables per key behind one lock. Lists are taken out of the dictionary under
 * the lock and disposed after leaving it, so a dispose that calls back into this object cannot
 * deadlock.
 */
using System;
using System.Collections.Generic;

namespace EvsaLix.Extensions
{
    /// <summary>
    /// Disposables grouped by key: Dispose(key) disposes and forgets the ones added under that key,
    /// Dispose() all of them. A disposable added after Dispose() is disposed at once.
    /// </summary>
    public sealed class KeyedCompositeDisposable<TKey> : IDisposable
    {
        private readonly object _gate = new object();
        private readonly Dictionary<TKey, List<IDisposable>> _disposables = new Dictionary<TKey, List<IDisposable>>();
        private bool _isDisposed;

        public void AddDisposable(TKey key, IDisposable disposable)
        {
            if (disposable == null)
            {
                throw new ArgumentNullException(nameof(disposable));
            }

            lock (_gate)
            {
                if (!_isDisposed)
                {
                    if (!_disposables.TryGetValue(key, out var list))
                    {
                        // A key's list is made on its first add; later adds under the same key
                        // append to it.
                        _disposables[key] = list = new List<IDisposable>();
                    }

                    list.Add(disposable);
                    return;
                }
            }

            // Reached only after Dispose(); it runs outside the lock.
            disposable.Dispose();
        }

        public void Dispose(TKey key)
        {
            List<IDisposable> list;
            lock (_gate)
            {
                if (!_disposables.TryGetValue(key, out list))
                {
                    // Unknown keys, and every key after Dispose(), are ignored.
                    return;
                }

                _disposables.Remove(key);
            }

            // Disposed in the order they were added.
            list.ForEach(d => d.Dispose());
        }

        public void Dispose()
        {
            List<List<IDisposable>> lists;
            lock (_gate)
            {
                if (_isDisposed)
                {
                    return;
                }

                _isDisposed = true;
                // Copied so the lists can be disposed outside the lock.
                lists = new List<List<IDisposable>>(_disposables.Values);
                _disposables.Clear();
            }

            lists.ForEach(list => list.ForEach(d => d.Dispose()));
        }
    }
}
