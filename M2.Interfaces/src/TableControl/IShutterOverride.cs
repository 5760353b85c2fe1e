/*
 * Override hook that closes or opens a given shutter control and returns its resulting status.
 */
using Fenreria.Interfaces;

namespace M2.Interfaces.TableControl
{
	public interface IShutterOverride
	{
		ShutterStatus Close(IShutterControl shutterControl, TaskCanceler taskCanceler);

		ShutterStatus Open(IShutterControl shutterControl, TaskCanceler taskCanceler);
	}
}
