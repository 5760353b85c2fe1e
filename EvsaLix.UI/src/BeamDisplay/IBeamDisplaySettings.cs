/*
 * Holds the current colour palette, a stream of its changes and a method to change it.
 */
namespace EvsaLix.UI.BeamDisplay;

public interface IBeamDisplaySettings
{
	ColorPaletteType ColorPaletteType { get; }
	IObservable<ColorPaletteType> ColorPaletteTypeChange { get; }

	void ChangeColorPalette(ColorPaletteType palette);
}
