/*
 * Lists the two shapes an aperture overlay can take: ellipse or rectangle.
 */
namespace EvsaLix.UI.BeamDisplay
{
	public enum BeamDisplayApertureOverlayType
	{
		Ellipse,
		Rectangle
	}
}
