/*
 * Plain EventArgs payload that holds one ShutterState, stored as given and exposed read-only.
 */
using System;

namespace EvsaLix.Rasl
{
    public class ShutterStateChangedEventArgs : EventArgs
    {
        public ShutterStateChangedEventArgs(ShutterState state)
        {
            State = state;
        }

        public ShutterState State { get; }
    }
}
