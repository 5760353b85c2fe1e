namespace EvsaLix.Rasl;

/// <summary>
/// Defines the available Rasl components
/// </summary>
/// <remarks>
/// This enumeration has a <see cref="FlagsAttribute"/>
/// that allows a bitwise combination of its member values.
/// </remarks>
[Flags]
public enum RasComponents
{
    /// <summary>
    /// A Rasl attenuator
    /// </summary>
    Attenuator = 1,

    /// <summary>
    /// A Rasl shutter
    /// </summary>
    Shutter = 2,

    /// <summary>
    /// A Rasl rail
    /// </summary>
    Rail = 4,

    /// <summary>
    /// All Rasl components
    /// </summary>
    All = Attenuator | Shutter | Rail,
}
