/*
 * Hands out progress contexts to the parts of a host start and publishes their combined progress.
 * Each report or disposal of a context calls back into Update on its owner, which averages the
 * shares of all contexts under the lock and pushes the result to subscribers. Adding a context
 * triggers an update too, so a new context at once pulls the mean down.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Subjects;

namespace EvsaLix.Composition
{
    /// <summary>
    /// The host start progress as the mean of its contexts: a context counts 0 until it reports and
    /// 1 once disposed. Disposing this object reports completion and ends ProgressChanged.
    /// </summary>
    public sealed class HostStartProgress : IHostStartProgress, IDisposable
    {
        private readonly object _lock = new object();
        private readonly List<ProgressContext> _contexts = new List<ProgressContext>();
        private readonly Subject<Progress> _progressChanged = new Subject<Progress>();

        public Progress Progress { get; private set; } = Progress.Zero;

        public IObservable<Progress> ProgressChanged => _progressChanged;

        public IProgressContext GetProgressContext()
        {
            var context = new ProgressContext(this);

            lock (_lock)
            {
                _contexts.Add(context);
            }

            Update();

            return context;
        }

        public void Dispose()
        {
            Progress = Progress.Complete;
            _progressChanged.OnNext(Progress.Complete);
            _progressChanged.OnCompleted();
        }

        private void Update()
        {
            Progress progress;

            lock (_lock)
            {
                // Update runs only after a context has been added, so Average never sees an empty
                // list; for shares 0.5 and 1 the mean is 0.75.
                progress = Progress = Progress.FromNormalizedPercentage(_contexts.Average(c => c.Share));
            }

            // Published after the lock is released, so subscribers' handlers run without holding
            // it.
            _progressChanged.OnNext(progress);
        }

        private sealed class ProgressContext : IProgressContext
        {
            private readonly HostStartProgress _owner;
            private bool _disposed;

            public ProgressContext(HostStartProgress owner) => _owner = owner;

            public Progress Progress { get; private set; } = Progress.Empty;

            /// <summary>
            /// A disposed context reads 1 whatever it last reported.
            /// </summary>
            public double Share => _disposed ? 1d : Progress.IsEmpty() ? 0d : Progress.NormalizedPercentage;

            public void HandleProgressChange(Progress progress)
            {
                Progress = progress;
                _owner.Update();
            }

            public void Dispose()
            {
                _disposed = true;
                _owner.Update();
            }
        }
    }
}
