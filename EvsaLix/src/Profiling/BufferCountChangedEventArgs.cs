/*
 * Async event payload that holds one FrameCount, stored as given and exposed read-only.
 */
namespace EvsaLix.Profiling
{
    public class BufferCountChangedEventArgs : AsyncEventArgs
    {
        public BufferCountChangedEventArgs(FrameCount bufferCount)
        {
            BufferCount = bufferCount;
        }

        public FrameCount BufferCount { get; }
    }
}
