/*
 * Async event payload that holds one Lens; constructing it with a null lens throws
 * ArgumentNullException.
 */
using System;

namespace EvsaLix.Rasl
{
    public class LensChangedEventArgs : AsyncEventArgs
    {
        public LensChangedEventArgs(Lens lens)
        {
            Lens = lens ?? throw new ArgumentNullException(nameof(lens));
        }

        public Lens Lens { get; }
    }
}
