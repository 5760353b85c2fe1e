namespace EvsaLix.Rasl;

/// <summary>
/// Defines a contract for the Rasl homing
/// </summary>
public interface IHoming
{
    /// <summary>
    /// Homes the given combination of Rasl components.
    /// This must be done before using any other functions because they rely
    /// on the home position to manipulate the Rasl. Also, please keep in mind
    /// all positive values relative to the home position.
    /// </summary>
    /// <param name="components">Which Rasl components to home</param>
    /// <param name="cancellationToken">Cancellation token to cancel the operation</param>
    Task Home(RasComponents components, CancellationToken cancellationToken);
}
