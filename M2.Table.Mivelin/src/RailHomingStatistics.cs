/*
 * Reads and updates homing statistics kept as numbered variables in the linear rail controller,
 * through getter and setter delegates supplied by the caller. Update compares each measured rail
 * length with a stored reference, counting homings and accumulating positive or negative
 * deviations. ResetHomingStatistics zeroes everything, including the reference, so the next Update
 * only stores a new reference.
 */
using System;
using M2.Interfaces.TableControl;

namespace M2.Table.Mivelin
{
    /// <summary>
    /// Accesses homing statistics stored in the linear rail controller.
    /// </summary>
    class RailHomingStatistics : IHomingStatistics
    {
        private readonly Func<int, int> _getVariable;
        private readonly Action<int, int> _setVariable;

        public RailHomingStatistics(Func<int, int> getVariable, Action<int, int> setVariable)
        {
            _getVariable = getVariable;
            _setVariable = setVariable;
        }


        public int ReferenceRailSteps
        {
            get { return _getVariable(63); }
        }


        public int HomingCount
        {
            get { return _getVariable(42); }
        }

        public int HomingPositiveErrorCount
        {
            get { return _getVariable(36); }
        }

        public int HomingPositiveErrorTotal
        {
            get { return _getVariable(37); }
        }

        public int HomingNegativeErrorCount
        {
            get { return _getVariable(38); }
        }

        public int HomingNegativeErrorTotal
        {
            get { return _getVariable(39); }
        }


        /// <summary>
        /// Resets homing statistics to zero.
        /// </summary>
        public void ResetHomingStatistics()
        {
            _setVariable(42, 0);
            _setVariable(36, 0);
            _setVariable(37, 0);
            _setVariable(38, 0);
            _setVariable(39, 0);
            // With the reference cleared, the next Update stores its length as the new reference
            // instead of counting it.
            _setVariable(63, 0);
        }

        public void Update(int railLength)
        {
            int currentRefRailSteps = ReferenceRailSteps;
            // A zero or negative reference means none is stored yet, so this length becomes the
            // reference and no homing is counted.
            if (currentRefRailSteps <= 0)
            {
                _setVariable(63, railLength);
                return;
            }

            // Integer division truncates toward zero, so with reference 1000, length 1040 gives
            // error 2 while length 990 gives 0.
            int error = (railLength - currentRefRailSteps) / 16;

            int count = _getVariable(42);
            _setVariable(42, count + 1);

            // An error of zero still counts as a homing but adds to neither error tally.
            if (Math.Abs(error) > 0)
            {
                int cAddress = error < 0 ? 38 : 36;
                int sAddress = error < 0 ? 39 : 37;

                int errorCount = _getVariable(cAddress) + 1;
                int errorSum = _getVariable(sAddress) + Math.Abs(error);

                _setVariable(cAddress, errorCount);
                _setVariable(sAddress, errorSum);
            }
        }
    }
}
