namespace EvsaLix.UI.Icons;

/// <summary>
/// Provides eight shared IconDescriptor instances. Each is built from a name and that name followed
/// by IconStyle, and all of them are created together when the class is first used.
/// </summary>
public static class ProfileIcons
{
    /// <summary>
    /// Every name here starts with Profile. The fields are in alphabetical order, so
    /// ProfileWidthLines comes last.
    /// </summary>
    public static readonly IconDescriptor ProfileBase = new IconDescriptor(@"ProfileBase", "ProfileBaseIconStyle");
    public static readonly IconDescriptor ProfileCombined = new IconDescriptor(@"ProfileCombined", "ProfileCombinedIconStyle");
    public static readonly IconDescriptor ProfileIndividual = new IconDescriptor(@"ProfileIndividual", "ProfileIndividualIconStyle");
    public static readonly IconDescriptor ProfileLinear = new IconDescriptor(@"ProfileLinear", "ProfileLinearIconStyle");
    public static readonly IconDescriptor ProfileLog = new IconDescriptor(@"ProfileLog", "ProfileLogIconStyle");
    public static readonly IconDescriptor ProfileNormalized = new IconDescriptor(@"ProfileNormalized", "ProfileNormalizedIconStyle");
    public static readonly IconDescriptor ProfileRaw = new IconDescriptor(@"ProfileRaw", "ProfileRawIconStyle");
    public static readonly IconDescriptor ProfileWidthLines = new IconDescriptor(@"ProfileWidthLines", "ProfileWidthLinesIconStyle");
}
