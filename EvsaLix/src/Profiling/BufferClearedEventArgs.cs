/*
 * Carries no data, so raising an event with this type is itself the whole message.
 */
namespace EvsaLix.Profiling
{
    public class BufferClearedEventArgs : AsyncEventArgs
    {
        public BufferClearedEventArgs()
        {
        }
    }
}
