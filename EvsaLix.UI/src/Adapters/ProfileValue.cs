/*
 * A mutable pair of position and intensity, the element type of the span a profile adapter
 * returns.
 */
namespace EvsaLix.UI.Adapters;

#pragma warning disable CA1815 // Override equals and operator equals on value types

public struct ProfileValue
{
	public ProfileValue(
		double position,
		double intensity)
	{
		Position = position;
		Intensity = intensity;
	}

	public double Position { get; set; }

	public double Intensity { get; set; }
}
