/*
 * Async event payload that holds one DataFlowStatus value, exposed read-only.
 */
namespace EvsaLix.Profiling
{
    public class DataFlowStatusEventArgs : AsyncEventArgs
    {
        public DataFlowStatusEventArgs(DataFlowStatus status)
        {
            Status = status;
        }

        public DataFlowStatus Status { get; }
    }
}
