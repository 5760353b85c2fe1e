/*
 * Blocks or unblocks the beam through a given shutter control, with a TaskCanceler so that either
 * call can be cancelled.
 */
using Fenreria.Interfaces;
using M2.Interfaces.TableControl;

namespace M2.Interfaces.ResultEngine
{
    public interface IBeamBlocker
    {
        void BlockBeam(IShutterControl shutter, TaskCanceler cancellationToken);
        void UnblockBeam(IShutterControl shutter, TaskCanceler cancellationToken);
    }
}
