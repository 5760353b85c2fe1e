using EvsaLix.Results.Apertures;

namespace EvsaLix.Rasl;

/// <summary>
/// Defines a collection of table components (physical hardware)
/// </summary>
public interface ITable
{
    /// <summary>
    /// Gets the rail.
    /// </summary>
    /// <value>
    /// The rail.
    /// </value>
    IRail Rail { get; }

    /// <summary>
    /// Gets the attenuator.
    /// </summary>
    /// <value>
    /// The attenuator.
    /// </value>
    IAttenuator Attenuator { get; }

    /// <summary>
    /// Gets the shutter.
    /// </summary>
    /// <value>
    /// The shutter.
    /// </value>
    IShutter Shutter { get; }

    /// <summary>
    /// Gets the settings.
    /// </summary>
    /// <value>
    /// The settings.
    /// </value>
    ITableSettings Settings { get; }
}
