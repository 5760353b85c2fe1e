/*
 * A disposable controller that can be enabled or disabled and raises an event when its Processing
 * flag changes.
 */
namespace EvsaLix.UI.Controllers;

public interface ICarouselController : IDisposable
{
	event EventHandler ProcessingChanged;

	bool IsEnabled { get; }
	bool Processing { get; }

	void Disable();
	void Enable();
}
