/*
 * Plain EventArgs payload that holds one AttenuatorStatus, exposed read-only.
 */
using System;

namespace EvsaLix.Rasl
{
    public class AttenuatorStatusEventArgs : EventArgs
    {
        public AttenuatorStatusEventArgs(AttenuatorStatus status)
        {
            Status = status;
        }

        public AttenuatorStatus Status { get; }
    }
}
