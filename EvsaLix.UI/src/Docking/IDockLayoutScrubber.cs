/*
 * Gives a default dock layout string and turns one layout string into another by scrubbing it.
 */
namespace EvsaLix.UI.Docking;

public interface IDockLayoutScrubber
{
	string DefaultLayout { get; }

	string ScrubLayout(string layout);
}
