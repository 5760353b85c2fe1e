/*
 * Names the colour palettes a beam display can use, each given an explicit numeric value.
 */
namespace EvsaLix.UI.BeamDisplay
{
	public enum ColorPaletteType
	{
		Rainbow = 0x0,
		GrayScale64 = 0x1,
		GrayScale8 = 0x2,
		Green = 0x3,
		Fire = 0x4,
		Ice = 0x5,
		RainbowBeamWatch = 0x6,
		AutoRemoved = 0x7
	}
}
