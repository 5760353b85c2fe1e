namespace EvsaLix;

/// <summary>
/// An event refreshable component with a sequence.
/// </summary>
public interface IEventRefreshableSequence : IEventRefreshable
{
    /// <summary>
    /// Gets the sequence.
    /// </summary>
    /// <value>
    /// The sequence.
    /// </value>
    Sequence Sequence { get; }
}
