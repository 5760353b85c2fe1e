namespace EvsaLix.Rasl;

/// <summary>
/// Defines a contract for the Rasl calibration
/// </summary>
public interface ICalibrator
{
    /// <summary>
    /// Calibrates the given combination of Rasl components.
    /// This must be done before using any other functions because they rely
    /// on the calibration values to manipulate the Rasl.
    /// </summary>
    /// <param name="components">Which Rasl components to calibrate</param>
    /// <param name="cancellationToken">Cancellation token to cancel the operation</param>
    /// <returns>
    /// Returns a Task which succeeds when the calibration completes.
    /// </returns>
    Task Calibrate(RasComponents components, CancellationToken cancellationToken);
}
