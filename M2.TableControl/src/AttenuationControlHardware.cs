/*
 * Drives the attenuator on the Y axis of the motor controller found under TABLE_CONTROL_API,
 * reporting progress through the inherited Status. The Attenuation setter, Increase and Decrease
 * set Decreasing or Increasing, issue the motion command, then block on SpinWait.SpinUntil until
 * IsMovingY clears or five seconds pass. Only after that wait do they return to Ready. A timeout
 * throws AttenuationException and leaves the status at its moving value. GoToHome and Stop each
 * issue a single command and do not wait for motion to end.
 */
using Fenreria.TreePattern.Interfaces;
using M2.Shared;
using System;
using System.Threading;
using M2.Interfaces.TableControl;

namespace M2.TableControl
{
    public class AttenuationControlHardware : AttenuationControl
    {
        /// <summary>
        /// Step in Y position units per call; for example PositionY 42 becomes a GoToY target of 47
        /// on Increase or 37 on Decrease.
        /// </summary>
        const int INCR = 5; // increment for the Increase and Decrease methods of the attenuation control
        const double TOLERANCE = 0.01; // tolerance for the attenuation control
        readonly IMotorControllerAttenuationAPI _attenuationAPI;
        readonly TimeSpan _moveTimeout = TimeSpan.FromSeconds(5);

        public AttenuationControlHardware(ICoreLogicTrunk coreLogicTrunk)
        {
            _attenuationAPI = (IMotorControllerAttenuationAPI)coreLogicTrunk.GetInterfaceX("TABLE_CONTROL_API");
            _status = AttenuationControlStatus.Ready;
        }

        public double MinPosition => _attenuationAPI.MinY;

        public double MaxPosition => _attenuationAPI.MaxY;

        public override double Attenuation
        {
            get
            {
                return _attenuationAPI.PositionY;
            }

            set
            {
                double width = _attenuationAPI.PositionY;

                // Requests are clamped to 0..100 before comparison, so 130 acts as 100 and -5 acts
                // as 0.
                value = Math.Min(value, 100);
                value = Math.Max(value, 0);

                // Changes smaller than TOLERANCE send no command; with PositionY at 50.004, a
                // request of 50 is ignored.
                if (Math.Abs(value - width) >= TOLERANCE)
                {

                    if (value < width)
                        Status = AttenuationControlStatus.Decreasing;
                    else
                        Status = AttenuationControlStatus.Increasing;

                    // The two ends of the range use the limit-seeking commands instead of an
                    // absolute GoToY.
                    if (value == 100)
                        _attenuationAPI.GotoPlusLimitY();
                    else if (value == 0)
                        _attenuationAPI.GotoMinusLimitY();
                    else
                        _attenuationAPI.GoToY(value);
                    if (!SpinWait.SpinUntil(() => !_attenuationAPI.IsMovingY, _moveTimeout))
                        throw new AttenuationException("The attenuation command did not respond.");
                    Status = AttenuationControlStatus.Ready;
                }
                else
                {
                    // When no move is needed but the request is at an end and the matching limit
                    // switch is engaged, the status becomes Postition.
                    if ((value == 0 && _attenuationAPI.IsLowLimitY) || (value == 100 && _attenuationAPI.IsHighLimitY))
                    {
                        Status = AttenuationControlStatus.Postition;
                    }
                }
            }
        }

        public override bool Decrease()
        {
            // At the low limit no command is sent; the status reports Postition and false tells
            // the caller that nothing moved.
            if (_attenuationAPI.IsLowLimitY)
            {
                Status = AttenuationControlStatus.Postition;
                return false;
            }
            else
            {
                Status = AttenuationControlStatus.Decreasing;
                _attenuationAPI.GoToY(_attenuationAPI.PositionY - INCR);
                if (!SpinWait.SpinUntil(() => !_attenuationAPI.IsMovingY, _moveTimeout))
                    throw new AttenuationException("The attenuation command did not respond.");
                Status = AttenuationControlStatus.Ready;
                return true;
            }
        }

        public override bool Increase()
        {
            if (_attenuationAPI.IsHighLimitY)
            {
                Status = AttenuationControlStatus.Postition;
                return false;
            }
            else
            {
                Status = AttenuationControlStatus.Increasing;
                _attenuationAPI.GoToY(_attenuationAPI.PositionY + INCR);
                if (!SpinWait.SpinUntil(() => !_attenuationAPI.IsMovingY, _moveTimeout))
                    throw new AttenuationException("The attenuation command did not respond.");
                Status = AttenuationControlStatus.Ready;
                return true;
            }
        }

        public override void GoToHome()
        {
            try
            {
                // The finally block restores Ready even when GoToHomeY throws.
                _status = AttenuationControlStatus.Decreasing;
                _attenuationAPI.GoToHomeY();
            }
            finally
            {
                _status = AttenuationControlStatus.Ready;
            }
        }

        public override bool Stop()
        {
            // Returns true as soon as StopY is issued; the status stays Stopping, because nothing
            // here waits for motion to end or sets it back.
            Status = AttenuationControlStatus.Stopping;
            _attenuationAPI.StopY();
            return true;
        }
    }
}
