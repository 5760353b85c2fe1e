/*
 * Keeps count of nested Suspend calls and suspends or resumes the layout of every mounted view
 * only when that count crosses between zero and one. Views mounted or unmounted during a
 * suspension are brought into line as they arrive or leave. For example, two Suspend calls suspend
 * the views once; the first Resume does nothing, and the second resumes them all.
 */
using System.Collections.Generic;
using EvsaLix.UI.Views;

namespace EvsaLix.UI.Shell
{
    public sealed class SuspendHandler
    {
        private readonly List<ISuspendableView> _mountedSuspendableViews = new List<ISuspendableView>();
        /// <summary>
        /// Counts outstanding Suspend calls; it is read and changed through Interlocked.
        /// </summary>
        private long _suspendCount;

        public bool IsSuspended => System.Threading.Interlocked.Read(ref _suspendCount) > 0;

        public void HandleMount(ISuspendableView suspendableView)
        {
            _mountedSuspendableViews.Add(suspendableView);

            if (IsSuspended)
            {
                // A view mounted during a suspension is suspended at once so that it matches the
                // views already mounted.
                suspendableView.SuspendLayout();
            }
        }

        public void HandleUnMount(object unMountedObject)
        {
            if (!(unMountedObject is ISuspendableView suspendableView))
            {
                return;
            }

            _mountedSuspendableViews.Remove(suspendableView);

            if (IsSuspended)
            {
                // A view that leaves during a suspension is resumed so it does not stay suspended
                // once it is gone.
                suspendableView.ResumeLayout();
            }
        }

        public void Resume()
        {
            if (System.Threading.Interlocked.Decrement(ref _suspendCount) == 0)
            {
                _mountedSuspendableViews.ForEach(v => v.ResumeLayout());
            }
        }

        public void Suspend()
        {
            if (System.Threading.Interlocked.Increment(ref _suspendCount) == 1)
            {
                _mountedSuspendableViews.ForEach(v => v.SuspendLayout());
            }
        }
    }
}
