/*
 * Chooses whether a status item goes into the ribbon's left or right status items.
 */
namespace EvsaLix.UI.Ribbon
{
	public enum RibbonStatusSide
	{
		Left,
		Right
	}
}
