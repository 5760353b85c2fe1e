/*
 * A display that takes each set of beam display parameters pushed to it; it is what an image
 * streamer attaches and detaches.
 */
namespace EvsaLix.UI.BeamDisplay;

public interface ITwoDimensionalBeamDisplay
{
	void StreamToDisplay(BeamDisplayParameters parameters);
}
