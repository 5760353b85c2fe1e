/*
 * Lists the four quarter-turn rotations a beam display can apply.
 */
namespace EvsaLix.UI.BeamDisplay;

public enum DisplayRotation
{
	Rotation0,
	Rotation90,
	Rotation180,
	Rotation270
}
