using System.Threading.Tasks;

namespace System.Reactive.Subjects;

/// <summary>
/// Extensions for Subject
/// </summary>
public static class SubjectExtensions
{
    /// <summary>
    /// Called when [next] asynchronous.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="subject">The subject.</param>
    /// <param name="value">The value.</param>
    public static Task OnNextAsync<T>(this ISubject<T> subject, T value)
    {
        // OnNext runs on a thread-pool thread, so observers are called off the caller's thread.
        // Calls that overlap are not serialized here.
        return Task.Run(() => subject.OnNext(value));
    }
}
