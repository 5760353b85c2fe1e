/*
 * Opens and closes the table shutter through the Shutter flag of the motor controller, where true
 * means open. When the shutter is already in the wanted state, each operation does nothing and
 * reports Ok. Otherwise it writes the flag, waits SHUTTER_DELAY milliseconds and reads the flag
 * back, returning Error if the state did not change.
 */
using System.Threading;
using M2.Interfaces.TableControl;
using M2.Shared;
using Fenreria.Interfaces;
using Fenreria.TreePattern.Interfaces;

namespace M2.TableControl
{
    public class ShutterControlHardware : ShutterControl
    {
        private const int SHUTTER_DELAY = 600;
        private readonly IMotorControllerShutterAPI _tableControlAPI;

        public ShutterControlHardware(ICoreLogicTrunk coreLogicTrunk)
        {
            _tableControlAPI = (IMotorControllerShutterAPI)coreLogicTrunk.GetInterfaceX("TABLE_CONTROL_API");
            // The initial closed state is set without querying the device.
            IsShutterClosed = true;
        }

        protected override ShutterStatus PerformShutterClose(TaskCanceler taskCanceler)
        {
            if (_tableControlAPI.Shutter) // open
            {
                _tableControlAPI.Shutter = false;
                // Blocks the calling thread for 600 ms so the mechanism can move before the state
                // is read back.
                Thread.Sleep(SHUTTER_DELAY);
                if (_tableControlAPI.Shutter) // open
                {
                    return ShutterStatus.Error;
                }
                return ShutterStatus.Ok;
            }
            return ShutterStatus.Ok;
        }

        protected override ShutterStatus PerformShutterOpen(TaskCanceler taskCanceler)
        {
            if (!_tableControlAPI.Shutter) // closed
            {
                _tableControlAPI.Shutter = true;
                Thread.Sleep(SHUTTER_DELAY);
                if (!_tableControlAPI.Shutter) // closed
                {
                    return ShutterStatus.Error;
                }
                return ShutterStatus.Ok;
            }
            return ShutterStatus.Ok;
        }
    }
}
