/*
 * Lets a two-dimensional beam display be attached to, and later detached from, a source of images.
 */
namespace EvsaLix.UI.BeamDisplay;

public interface IBeamDisplayImageStreamer
{
	void Attach(ITwoDimensionalBeamDisplay display);
	void Detach(ITwoDimensionalBeamDisplay display);
}
