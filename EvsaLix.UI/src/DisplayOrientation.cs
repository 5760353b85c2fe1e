/*
 * The two orientations a display can take: horizontal or vertical.
 */
namespace EvsaLix.UI
{
	public enum DisplayOrientation
	{
		Horizontal,
		Vertical
	}
}
