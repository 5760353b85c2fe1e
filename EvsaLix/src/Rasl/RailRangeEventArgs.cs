/*
 * Async event payload that stores min and max as a named tuple, without checking their order.
 */
using System;

namespace EvsaLix.Rasl
{
    public class RailRangeEventArgs : AsyncEventArgs
    {
        public RailRangeEventArgs(double min, double max)
        {
            Range = (min, max);
        }

        public (double min, double max) Range { get; }
    }
}
