namespace EvsaLix;

/// <summary>
/// Allows a component to specify its sequence.
/// </summary>
public interface ISequenceable
{
    /// <summary>
    /// Gets the sequence.
    /// </summary>
    /// <value>
    /// The sequence.
    /// </value>
    Sequence Sequence { get; }
}
