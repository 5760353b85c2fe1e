/*
 * Async event payload that holds one RailStatus value, exposed read-only.
 */
namespace EvsaLix.Rasl
{
    public class RailStatusEventArgs : AsyncEventArgs
    {
        public RailStatusEventArgs(RailStatus status)
        {
            Status = status;
        }

        public RailStatus Status { get; }
    }
}
