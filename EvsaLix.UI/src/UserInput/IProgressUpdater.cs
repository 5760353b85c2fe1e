/*
 * Declares a progress display that can be shown and dismissed. It has a message, a double progress
 * value, an indeterminate mode and optional cancellation signalled by Cancelled.
 */
using System;

namespace EvsaLix.UI.UserInput
{
    public interface IProgressUpdater : IDisposable
    {
        event EventHandler Cancelled;

        bool Indeterminate { get; set; }

        bool IsCancellable { get; set; }

        bool IsCancelled { get; }

        double Progress { get; set; }

        string ProgressMessage { get; set; }

        void Dismiss();

        void Show();
    }
}
