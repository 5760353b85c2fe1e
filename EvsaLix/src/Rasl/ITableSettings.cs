namespace EvsaLix.Rasl;

/// <summary>
/// Defines the table's Settings (device specific) contract
/// </summary>
public interface ITableSettings
{
    /// <summary>
    /// Gets the Temperature-Focus Fix coefficient
    /// </summary>
    double ZFix { get; }

    /// <summary>
    /// Gets the rasl device serial number
    /// </summary>
    SerialNumber SerialNumber { get; }

    /// <summary>
    /// Gets the table version
    /// </summary>
    int TableVersion { get; }
}
