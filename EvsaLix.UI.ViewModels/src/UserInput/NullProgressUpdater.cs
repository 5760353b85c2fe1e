/*
 * A progress updater that shows nothing and only tracks state, for code that needs an
 * IProgressUpdater without any visible UI.
 */
using System;

namespace EvsaLix.UI.UserInput
{
    public sealed class NullProgressUpdater : IProgressUpdater, IDisposable
    {
        public event EventHandler Cancelled;

        public bool Indeterminate { get; set; }
        public bool IsCancellable { get; set; }
        public bool IsCancelled { get; private set; }
        public double Progress { get; set; }
        public string ProgressMessage { get; set; }

        public void Dismiss()
        {
            // The guard makes Dismiss idempotent, so Cancelled is raised at most once, even when
            // Dispose follows an explicit Dismiss.
            if (IsCancelled)
            {
                return;
            }
            this.IsCancelled = true;

            var handler = this.Cancelled;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public void Dispose()
        {
            this.Dismiss();
        }

        public void Show()
        {
            // NO OP
        }
    }
}
