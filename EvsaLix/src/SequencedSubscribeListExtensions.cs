using System;
using System.Threading.Tasks;

namespace EvsaLix;

/// <summary>
///     Provides extensions for <see cref="SequencedSubscriberList{T}"/>
/// </summary>
public static class SequencedSubscribeListExtensions
{
    /// <summary>
    ///     Provides a mechanism to access and execute logic on the subscribers in the current sequence.
    /// </summary>
    /// <param name="subscriberList">The subscriber list.</param>
    /// <param name="access">The access handler.</param>
    /// <typeparam name="T">The subscriber type.</typeparam>
    /// <returns></returns>
    public static ValueTask AccessSubscribersInSequence<T>(
        this SequencedSubscriberList<T> subscriberList,
        Func<T, ValueTask> access)
    {
        // Sequences run one after another, and the next starts only after every handler in the
        // current one finishes; within a sequence up to 4 handlers run at once.
        return subscriberList.AccessSubscribers(
            async sequencedSubscribers =>
            {
                // This loop variable is a single sequence group and hides the method's parameter
                // of the same name.
                foreach (var subscriberList in sequencedSubscribers)
                {
                    await subscriberList.ParallelForEachAsync(access, 4)
                        .ConfigureAwait(false);
                }
            });
    }
    /// <summary>
    ///     Provides a mechanism to access and execute logic on the subscribers in the current sequence.
    /// </summary>
    /// <param name="subscriberList">The subscriber list.</param>
    /// <param name="access">The access handler.</param>
    /// <typeparam name="T">The subscriber type.</typeparam>
    public static ValueTask AccessSubscribersInSequence<T>(
        this SequencedSubscriberList<T> subscriberList,
        Func<T, Task> access)
    {
        // Same ordering as the ValueTask overload: groups run in series, with up to 4 handlers at
        // once per group, for Task-returning handlers.
        return subscriberList.AccessSubscribers(
            async sequencedSubscribers =>
            {
                foreach (var subscriberList in sequencedSubscribers)
                {
                    await subscriberList.ParallelForEachAsync(access, 4)
                        .ConfigureAwait(false);
                }
            });
    }
}
