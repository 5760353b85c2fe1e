namespace EvsaLix.Licensing;

/// <summary>
/// Tells the caller how long the serial number is in its trial period.
/// Relevant only in case the serial number is a demo serial number.
/// </summary>
public interface IDemoPeriod
{
    /// <summary>
    /// Gets the month.
    /// </summary>
    /// <value>
    /// The month.
    /// </value>
    char Month { get; }

    /// <summary>
    /// Gets the year.
    /// </summary>
    /// <value>
    /// The year.
    /// </value>
    char Year { get; }

    /// <summary>
    /// Gets the duration.
    /// </summary>
    /// <value>
    /// The duration.
    /// </value>
    char Duration { get; }
}
