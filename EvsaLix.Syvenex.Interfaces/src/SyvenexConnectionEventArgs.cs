/*
 * Carries one read-only flag, set in the constructor, telling handlers whether the connection is
 * up.
 */
using System;
using JetBrains.Annotations;

namespace EvsaLix.Syvenex.Interfaces
{
    [PublicAPI]
    public class SyvenexConnectionEventArgs : EventArgs
    {
        public SyvenexConnectionEventArgs(bool isConnected)
        {
            IsConnected = isConnected;
        }

        public bool IsConnected { get; }
    }
}
