/*
 * Provides eight shared IconDescriptor instances. Each pairs a name string with the same name
 * followed by IconStyle, and the fields are in alphabetical order.
 */
namespace EvsaLix.UI.Icons;

public static class RaslIcons
{
    public static readonly IconDescriptor Attenuator = new IconDescriptor(@"Attenuator", "AttenuatorIconStyle");
    public static readonly IconDescriptor AttenuatorMax = new IconDescriptor(@"AttenuatorMax", "AttenuatorMaxIconStyle");
    public static readonly IconDescriptor AttenuatorMin = new IconDescriptor(@"AttenuatorMin", "AttenuatorMinIconStyle");
    public static readonly IconDescriptor BeamsquaredUnit = new IconDescriptor(@"BeamsquaredUnit", "BeamsquaredUnitIconStyle");
    public static readonly IconDescriptor Rail = new IconDescriptor(@"Rail", "RailIconStyle");
    /// <summary>
    /// The digit in RailPositionPlus1 is part of both strings exactly as written, in the name and
    /// in the IconStyle string.
    /// </summary>
    public static readonly IconDescriptor RailPositionPlus1 = new IconDescriptor(@"RailPositionPlus1", "RailPositionPlus1IconStyle");
    public static readonly IconDescriptor ShutterClosed = new IconDescriptor(@"ShutterClosed", "ShutterClosedIconStyle");
    public static readonly IconDescriptor ShutterOpen = new IconDescriptor(@"ShutterOpen", "ShutterOpenIconStyle");
}
