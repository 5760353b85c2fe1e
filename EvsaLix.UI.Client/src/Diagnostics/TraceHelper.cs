using System;
using System.Diagnostics;

namespace EvsaLix.Diagnostics
{
    /// <summary>
    /// Writes to a trace source; the message is built only when the source's switch lets the
    /// event level through.
    /// </summary>
    public sealed class TraceHelper
    {
        private readonly TraceSource _traceSource;

        public TraceHelper(TraceSource traceSource)
        {
            _traceSource = traceSource ?? throw new ArgumentNullException(nameof(traceSource));
        }

        public void Information(Func<string> message)
        {
            if (_traceSource.Switch.ShouldTrace(TraceEventType.Information))
            {
                _traceSource.TraceEvent(TraceEventType.Information, 0, message());
            }
        }
    }
}
