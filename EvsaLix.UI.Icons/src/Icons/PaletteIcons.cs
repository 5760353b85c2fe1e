using EvsaLix.UI;

namespace EvsaLix.UI.Icons;

/// <summary>
/// Provides six shared IconDescriptor instances. Each pairs a name with that name followed by
/// IconStyle.
/// </summary>
public static class PaletteIcons
{
    public static readonly IconDescriptor FirePalette = new IconDescriptor(@"FirePalette", "FirePaletteIconStyle");
    /// <summary>
    /// GrayScale64Palette comes before GrayScale8Palette because the fields are ordered character
    /// by character, not by numeric value.
    /// </summary>
    public static readonly IconDescriptor GrayScale64Palette = new IconDescriptor(@"GrayScale64Palette", "GrayScale64PaletteIconStyle");
    public static readonly IconDescriptor GrayScale8Palette = new IconDescriptor(@"GrayScale8Palette", "GrayScale8PaletteIconStyle");
    public static readonly IconDescriptor GreenScale128Palette = new IconDescriptor(@"GreenScale128Palette", "GreenScale128PaletteIconStyle");
    public static readonly IconDescriptor IcePalette = new IconDescriptor(@"IcePalette", "IcePaletteIconStyle");
    public static readonly IconDescriptor RainbowPalette = new IconDescriptor(@"RainbowPalette", "RainbowPaletteIconStyle");
}
