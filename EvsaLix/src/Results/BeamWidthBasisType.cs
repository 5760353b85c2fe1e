namespace EvsaLix.Results;

/// <summary>
/// The basis types for computing the beamwidth
/// </summary>
public enum BeamWidthBasisType
{
    /// <summary>
    /// The d4-sigma
    /// </summary>
    D4Sigma = 0,

    /// <summary>
    /// The epss95-4
    /// </summary>
    EPSS954 = 1,

    /// <summary>
    /// The knife edge10-90
    /// </summary>
    KnifeEdge1090 = 2,

    /// <summary>
    /// The knife edge16-84
    /// </summary>
    KnifeEdge1684 = 3,

    /// <summary>
    /// The knife edge progressive
    /// </summary>
    KnifeEdgeProg = 4,

    /// <summary>
    /// The percent energy
    /// </summary>
    PercentEnergy = 5,

    /// <summary>
    /// The percent peak
    /// </summary>
    PercentPeak = 6,

    /// <summary>
    /// The moving slit
    /// </summary>
    MovingSlit = 7,

    /// <summary>
    /// The sa progressive
    /// </summary>
    SAProg = 8,

    /// <summary>
    /// The percent peak135
    /// </summary>
    PercentPeak135 = 9,

    /// <summary>
    /// The percent peak50
    /// </summary>
    PercentPeak50 = 10,

    /// <summary>
    /// SpatialType based on the M^2 calculation of the raw data (a.k.a. TEM02)
    /// </summary>
    /// <remarks>Includes the same properties as derived from
    /// the ISO 11146 standard, i.e. "SecondMoment"(Image/Relative), "TEM00"(Image/Relative),
    /// "M2"(Image/Relative)</remarks>
    // ReSharper disable once InconsistentNaming
    SecondMoment = 11,

    // ReSharper disable once UnusedMemberInSuper.Global
    None = 12,
}
