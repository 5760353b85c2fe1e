namespace EvsaLix.UI.Icons;

/// <summary>
/// Provides six shared IconDescriptor instances. Each pairs a name with that name followed by
/// IconStyle.
/// </summary>
public static class ThermalIcons
{
    /// <summary>
    /// The entries are in alphabetical order, not in order of temperature or severity, so Error
    /// comes right after Cold.
    /// </summary>
    public static readonly IconDescriptor TemperatureCold = new IconDescriptor(@"TemperatureCold", "TemperatureColdIconStyle");
    public static readonly IconDescriptor TemperatureError = new IconDescriptor(@"TemperatureError", "TemperatureErrorIconStyle");
    public static readonly IconDescriptor TemperatureGood = new IconDescriptor(@"TemperatureGood", "TemperatureGoodIconStyle");
    public static readonly IconDescriptor TemperatureHot = new IconDescriptor(@"TemperatureHot", "TemperatureHotIconStyle");
    public static readonly IconDescriptor TemperatureWarm = new IconDescriptor(@"TemperatureWarm", "TemperatureWarmIconStyle");
    public static readonly IconDescriptor TemperatureWarning = new IconDescriptor(@"TemperatureWarning", "TemperatureWarningIconStyle");
}
