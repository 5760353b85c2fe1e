/*
 * Controls the rail on the X axis of the table's motor controller, translating between device
 * coordinates and caller coordinates by the inherited offsets h2 and ZCam. Reported positions and
 * limits add both offsets. The Position setter clamps in caller coordinates and subtracts the
 * offsets before commanding GoToX. It then blocks until IsMovingX clears or five seconds pass,
 * notifying registered callbacks before and after the wait.
 */
using Fenreria.TreePattern.Interfaces;
using M2.Interfaces;
using M2.Shared;
using System;
using System.Threading;
using System.Runtime.Versioning;
using M2.Interfaces.TableControl;

namespace M2.TableControl
{
    public class RailControlHardware : RailControl
    {
        readonly IMotorControllerRailAPI _tableControlAPI;
        readonly TimeSpan _moveTimeout = TimeSpan.FromSeconds(5);

        public RailControlHardware(ISupportGetInterfaceX coreLogicTrunk)
        {
            _tableControlAPI = (IMotorControllerRailAPI)coreLogicTrunk.GetInterfaceX("TABLE_CONTROL_API");
            _status = RailStatus.Ready;
        }

        public override double? CurrentPosition
        {
            get
            {
                double railPos = _tableControlAPI.PositionX;
                if (double.IsNaN(railPos))
                {
                    // A NaN reading is turned into an exception, so this getter returns neither
                    // null nor NaN.
                    throw new InvalidOperationException("Received NaN through _tableControlAPI.PositionX");
                }
                // For example, PositionX 100 with h2 10 and ZCam 5 reports 115.
                return railPos + h2 + ZCam;
            }
        }

        public override double MinPosition
        {
            get
            {
                return _tableControlAPI.MinX + h2 + ZCam;
            }
        }

        public override double MaxPosition
        {
            get
            {
                return _tableControlAPI.MaxX + h2 + ZCam;
            }
        }

        public override double Position
        {
            set
            {
                // Clamping uses the offset limits, so with MaxX 170 and offsets totalling 15, a
                // request of 200 becomes 185 and GoToX receives 170.
                value = Math.Max(value, MinPosition);
                value = Math.Min(value, MaxPosition);

                _tableControlAPI.GoToX(value - h2 - ZCam);

                _status = RailStatus.Moving;

                _callbacks.CallAll(cb => cb.SetPosition(this));
                if (!SpinWait.SpinUntil(() => !_tableControlAPI.IsMovingX, _moveTimeout))
                    throw new RailPositioningException("The rail position command did not respond.");
                _status = RailStatus.Ready;

                // On timeout the exception skips this call and the status stays Moving.
                _callbacks.CallAll(cb => cb.RailIsReady(this));
            }
        }

        public override double StepSize
        {
            get
            {
                return _tableControlAPI.StepSize;
            }
        }

        public override void Calibrate()
        {
            try
            {
                _status = RailStatus.Moving;
                _tableControlAPI.CalibrateX();
            }
            finally
            {
                _status = RailStatus.Ready;
            }
        }

        public override void GoToHome()
        {
            try
            {
                _status = RailStatus.Moving;
                _tableControlAPI.GoToHomeX();
            }
            finally
            {
                _status = RailStatus.Ready;
            }
        }

        public override void Stop()
        {
            // Only sends StopX; the status is left unchanged.
            _tableControlAPI.StopX();
        }
    }
}
