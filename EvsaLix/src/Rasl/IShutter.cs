namespace EvsaLix.Rasl;

/// <summary>
/// Defines the contract for a Rasl shutter. Calling any of the interface methods results in an InvalidRaslOperationException.
/// </summary>
public interface IShutter
{
    /// <summary>
    /// Gets shutter's current state.
    /// </summary>
    /// <returns>the current state</returns>
    Task<ShutterState> GetState();

    /// <summary>
    /// Opens the shutter
    /// </summary>
    Task Open();

    /// <summary>
    /// Closes the shutter
    /// </summary>
    Task Close();

    /// <summary>
    /// Occurs when the state is changed.
    /// </summary>
    event EventHandler<ShutterStateChangedEventArgs> StateChanged;
}
