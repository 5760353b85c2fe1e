using System;

namespace EvsaLix.Composition
{
    /// <summary>
    /// The progress of a host start, summed over the contexts handed out to the parts that start.
    /// </summary>
    public interface IHostStartProgress
    {
        Progress Progress { get; }

        /// <summary>
        /// Completes when the start has finished.
        /// </summary>
        IObservable<Progress> ProgressChanged { get; }

        IProgressContext GetProgressContext();
    }
}
