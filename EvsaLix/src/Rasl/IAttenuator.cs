namespace EvsaLix.Rasl;

/// <summary>
/// Defines the contract for Rasl attenuator. Calling any of the interface methods results in an InvalidRaslOperationException.
/// </summary>
public interface IAttenuator
{
    /// <summary>
    /// Occurs when attenuator's status is changed.
    /// </summary>
    event EventHandler<AttenuatorStatusEventArgs> StatusChanged;

    /// <summary>
    /// Occurs when attenuator's position changes.
    /// </summary>
    event EventHandler<AttenuatorPercentageEventArgs> AttenuationChanged;

    /// <summary>
    /// Gets attenuator's current status.
    /// </summary>
    Task<AttenuatorStatus> GetStatus();

    /// <summary>
    /// Gets attenuator's current percentage value.
    /// </summary>
    Task<double> GetPercentage();

    /// <summary>
    /// Sets the attenuator to a given percentage value.
    /// </summary>
    /// <param name="attenuationPercentage">value in percentage to set the attenuator to</param>
    /// <returns>the new percentage value attenuator is set to</returns>
    Task<double> SetPercentage(double attenuationPercentage);
}
