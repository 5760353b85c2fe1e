using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace EvsaLix;

/// <summary>
///     A list used to maintain subscribers by sequence order.
/// </summary>
/// <typeparam name="T">The type of subscriber.</typeparam>
public sealed class SequencedSubscriberList<T> : IAsyncDisposable
{
    /// <summary>
    /// Guards every rebuild of the subscriber map so concurrent Subscribe and unsubscribe calls
    /// cannot lose each other's additions; readers never take it.
    /// </summary>
    private readonly object _subscribersLock = new();
    /// <summary>
    /// Holds 0 until the first DisposeAsync and 1 after, so teardown runs at most once.
    /// </summary>
    private int _disposed;
     /// <summary>
     /// Replaced wholesale on each change, so a reader that captures the reference keeps a
     /// consistent snapshot; keys stay sorted by sequence, which gives the delivery order.
     /// </summary>
     private ImmutableSortedDictionary<Sequence, ImmutableList<T>> _subscribers =
         ImmutableSortedDictionary<Sequence, ImmutableList<T>>.Empty;

    /// <summary>
    ///     Gets the total number of subscribers in the list.
    /// </summary>
    public int SubscriberCount =>
        _subscribers.Aggregate(0, (t, s) => t + s.Value.Count);

    /// <inheritdoc />
    public async ValueTask DisposeAsync()
    {
        // Exchange sets the flag and reports the old value in one step, so only the first caller
        // goes on to clear the subscribers.
        var alreadyDisposed = Interlocked.Exchange(ref _disposed, 1) != 0;
        if (alreadyDisposed)
        {
            return;
        }

        await DisposeAsync(true).ConfigureAwait(false);
    }

    /// <summary>
    ///     Provides a mechanism to access and execute logic on the subscribers in the current sequence.
    /// </summary>
    /// <param name="accessor">The function that will be provided the list of sequences and subscribers.</param>
    /// <returns></returns>
    public ValueTask AccessSubscribers(
        Func<IEnumerable<IGrouping<Sequence, T>>, ValueTask> accessor)
    {
        // Takes a local snapshot for the empty check; an empty list returns a completed ValueTask
        // and never calls the accessor.
        var thisSubscribers = _subscribers;

        // The enumeration reads the current map lazily, so it may see changes made after the empty
        // check.
        return thisSubscribers.IsEmpty ? new ValueTask() : accessor(EnumerateSequences());
    }

    /// <summary>
    ///     Subscribes the provided handler to the proper sequence in the list.
    /// </summary>
    /// <param name="handler">The handler to subscribe.</param>
    /// <returns></returns>
    public Task<IAsyncDisposable> Subscribe(T handler)
    {
        var handlerSequence = handler as ISequenceable;
        // Handlers that do not implement ISequenceable go into the Sequence.Last group.
        var sequence = handlerSequence?.Sequence ??  Sequence.Last;
        lock (_subscribersLock)
        {
            // A sequence's first handler creates its group; later handlers are appended in
            // subscription order.
            if (!_subscribers.ContainsKey(sequence))
            {
                _subscribers = _subscribers.Add(
                    sequence,
                    ImmutableList<T>.Empty.Add(handler));
            }
            else
            {
                var list = _subscribers[sequence];
                _subscribers = _subscribers.SetItem(
                    sequence,
                    list.Add(handler));
            }
        }

        // Disposing the returned handle removes the handler from the group captured at subscribe
        // time; if the group is gone, as after the list is disposed, removal does nothing.
        return Task.FromResult(AsyncDisposable.Create(
            handler,
            handlerToRemove =>
            {
                lock (_subscribersLock)
                {
                    if (!_subscribers.ContainsKey(sequence))
                    {
                        return new ValueTask();
                    }

                    // Removes only the first equal handler, and an emptied group keeps its key.
                    var list = _subscribers[sequence];
                    _subscribers = _subscribers.SetItem(
                        sequence,
                        list.Remove(handler));
                    return new ValueTask();
                }
            }));
    }

    private ValueTask DisposeAsync(bool disposing)
    {
        if (disposing)
        {
            // Swaps in an empty map atomically with no lock taken, so a subscribe running at the
            // same moment could put its map back afterward.
            ImmutableInterlocked.Update(ref _subscribers, h => h.Clear());
        }

        return new ValueTask();
    }

    private IEnumerable<IGrouping<Sequence, T>> EnumerateSequences()
    {
        // Yields groups in ascending sequence order, each holding its immutable list as it was
        // when that group is reached.
        foreach (var sequence in _subscribers.Keys)
        {
            yield return new SequencedSubscriberGrouping(
                sequence,
                _subscribers[sequence]);
        }
    }

    /// <summary>
    /// Adapts one sequence and its handlers to IGrouping so callers can use LINQ grouping shapes.
    /// </summary>
    private sealed class SequencedSubscriberGrouping : IGrouping<Sequence, T>
    {
        private readonly ImmutableList<T> _items;

        public SequencedSubscriberGrouping(Sequence sequence, ImmutableList<T> items)
        {
            Key = sequence;
            _items = items;
        }

        public IEnumerator<T> GetEnumerator() => _items.GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() =>
            _items.GetEnumerator();

        public Sequence Key { get; }
    }
}
