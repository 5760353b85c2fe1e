namespace EvsaLix.Application;

/// <summary>
/// Represents an Application type like NanoScan, NanoX, BeamPeek, etc.
/// These are referenced in the Shared/Licensing.xml. If adding a new App, please look there to see where
/// it should go (based on the model number in the EEPROM) and add where appropriate.
/// </summary>
/// <summary>
/// The application types.
/// </summary>
public enum ApplicationTypes
{
    /// <summary>
    /// The numbers are set explicitly and leave gaps. Keep existing values fixed, because the
    /// summary says they are referenced from the licensing file.
    /// </summary>
    NONE = 0,

    BG_STANDARD = 2,

    BG_PROFESSIONAL = 3,

    BEAM_MIC = 5,

    BEAMWATCH = 7,
    BEAMSQUARED = 8,

    M200s = 9,

    NANOSCAN = 10,

    NANOX = 11,

    BEAMPEEK = 12,

    BG_RINGCORE = 13,

    AppUpdate = 14,

    BeamUpdater = 15,

    Manager = 16,

    Workflow = 17,

    Monitor2 = 18,

    Beam2Plan = 19,
}
