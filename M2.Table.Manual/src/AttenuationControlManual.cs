/*
 * Attenuation control that cannot move: Increase and Decrease always fail and flag an error, while
 * Stop succeeds at once.
 */
using M2.Interfaces.TableControl;
using M2.Shared;

namespace M2.Table.Manual
{
    public class AttenuationControlManual : AttenuationControl
    {
        public override bool Decrease()
        {
            Status = AttenuationControlStatus.Error;
            return false;
        }

        public override bool Increase()
        {
            Status = AttenuationControlStatus.Error;
            return false;
        }

        /// <summary>
        /// Nothing is ever moving, so stopping succeeds without any work.
        /// </summary>
        public override bool Stop() => true;
    }
}
