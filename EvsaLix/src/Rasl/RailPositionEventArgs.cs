/*
 * Plain EventArgs payload that holds one rail position as a double.
 */
using System;

namespace EvsaLix.Rasl
{
    public class RailPositionEventArgs : EventArgs
    {
        public RailPositionEventArgs(double position)
        {
            Position = position;
        }

        public double Position { get; }
    }
}
