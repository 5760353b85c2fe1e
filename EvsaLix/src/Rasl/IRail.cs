namespace EvsaLix.Rasl;

/// <summary>
/// Defines a single stage
/// </summary>
public interface IRail
{
    /// <summary>
    /// Occurs when position is changed
    /// </summary>
    event EventHandler<RailPositionEventArgs> PositionChanged;

    /// <summary>
    /// Raised when the rail's RailStatus changes. GetRange is synchronous and returns a tuple of
    /// millimetre bounds, while the other members are asynchronous. SetPosition returns the
    /// absolute position actually reached, which may differ from the requested value, and it
    /// honours cancellation.
    /// </summary>
    event EventHandler<RailStatusEventArgs> StatusChanged;

    /// <summary>
    /// Gets a tuple containing the min and max range of the motor in millimeters.
    /// </summary>
    (double minInMillimeters, double maxInMillimeters) GetRange();

    /// <summary>
    /// Gets rail's current status.
    /// </summary>
    /// <returns>the current status</returns>
    Task<RailStatus> GetStatus();

    /// <summary>
    /// Gets rail's current position.
    /// </summary>
    /// <returns>the current position in millimeter</returns>
    Task<double> GetPosition();

    /// <summary>
    /// Sets the rail to a given position
    /// </summary>
    /// <param name="position">desired position in millimeter</param>
    /// <param name="cancellationToken">can be used to cancel setting position</param>
    /// <returns>the new absolute position of the rail</returns>
    Task<double> SetPosition(double position, CancellationToken cancellationToken);

    /// <summary>
    /// Stops rail's movement.
    /// </summary>
    Task Stop();
}
