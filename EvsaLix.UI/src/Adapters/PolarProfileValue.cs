/*
 * A mutable pair of radius and angle; the constructor sets both, and the default value has both at
 * zero.
 */
namespace EvsaLix.UI.Adapters;

#pragma warning disable CA1815 // Override equals and operator equals on value types

public struct PolarProfileValue
{
	public PolarProfileValue(
		double radius,
		double angle)
	{
		Radius = radius;
		Angle = angle;
	}

	public double Radius { get; set; }

	public double Angle { get; set; }
}
