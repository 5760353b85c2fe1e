/*
 * An immutable reading at a point, holding position and intensity in both raw and translated form
 * with a unit string for each; intensities are nullable, so a point can carry no reading.
 */
using System.Windows;

namespace EvsaLix.UI.BeamDisplay;

#pragma warning disable S107 // Methods should not have too many parameters

public class PositionalIntensity
{
	public PositionalIntensity(
		Point rawPosition,
		Point translatedPosition,
		string positionUnits,
		double? rawIntensity,
		double? translatedIntensity,
		string intensityUnits)
	{
		RawPosition = rawPosition;
		TranslatedPosition = translatedPosition;
		PositionUnits = positionUnits;
		RawIntensity = rawIntensity;
		TranslatedIntensity = translatedIntensity;
		IntensityUnits = intensityUnits;
	}

	public Point RawPosition { get; }

	public Point TranslatedPosition { get; }

	public string PositionUnits { get; }

	public double? RawIntensity { get; }

	public double? TranslatedIntensity { get; }

	public string IntensityUnits { get; }

	/// <summary>
	/// One shared instance with both positions at the origin, null intensities and empty unit
	/// strings; the class does not override equality, so comparisons with it are by reference.
	/// </summary>
	public static PositionalIntensity Empty { get; } = new(default, default, string.Empty, default, default, string.Empty);
}
