/*
 * Async event payload that holds one FrameNumber, stored as given and exposed read-only.
 */
namespace EvsaLix.Profiling
{
    public class FrameChangedEventArgs : AsyncEventArgs
    {
        public FrameChangedEventArgs(FrameNumber frameNumber)
        {
            FrameNumber = frameNumber;
        }

        public FrameNumber FrameNumber { get; }
    }
}
