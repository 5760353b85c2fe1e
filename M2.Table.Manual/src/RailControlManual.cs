/*
 * Rail control with no motor. Setting a position simply records it, updates the status and
 * notifies the registered callbacks.
 */
using M2.Interfaces.TableControl;
using M2.Shared;

namespace M2.Table.Manual
{
    public class RailControlManual : RailControl
    {
        /// <summary>
        /// The allowed range runs from 0 up to double.MaxValue, so in practice there is no upper
        /// limit.
        /// </summary>
        public override double MinPosition => 0;
        public override double MaxPosition => double.MaxValue;

        public override double Position
        {
            set
            {
                _currentPosition = value;
                _status = RailStatus.PositionAuto;
                // The position and status are updated before callbacks run, so handlers see the
                // new state.
                _callbacks.CallAll(cb => cb.RequestPosition(this));
            }
        }

        public override double PositionSet
        {
            set
            {
                _currentPosition = value;
                // Unlike Position, this marks the position as identified and reports the rail as
                // ready rather than requesting a move.
                _status = RailStatus.PositionAutoIdentified;
                _callbacks.CallAll(cb => cb.RailIsReady(this));
            }
        }
    }
}
