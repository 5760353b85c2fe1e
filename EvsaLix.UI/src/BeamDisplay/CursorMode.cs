/*
 * Lists the cursor modes of the beam display, from off to cross-section.
 */
namespace EvsaLix.UI.BeamDisplay;

public enum CursorMode
{
	Off,
	All,
	UpDown,
	LeftRight,
	CrossSection
}
