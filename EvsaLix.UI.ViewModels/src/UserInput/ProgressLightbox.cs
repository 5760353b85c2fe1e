/*
 * A modal progress lightbox that implements IProgressUpdater through change-notifying properties.
 * Show sends it to the host at Background priority on a thread-pool thread without waiting, and a
 * cancelled request dismisses it. CancelCommand marks the lightbox cancelled and raises Cancelled,
 * and the command is registered with this lightbox through DisposeWith.
 */
using System;
using System.Reactive;
using System.Threading.Tasks;
using EvsaLix.UI.Requests;
using EvsaLix.UI.ViewModels;
using ReactiveUI;

namespace EvsaLix.UI.UserInput
{
    public class ProgressLightbox : Lightbox, IProgressUpdater, IDisposable
    {
        private readonly string _host;
        private ReactiveCommand<Unit, Unit> _cancelCommand;
        private bool _indeterminate;
        private bool _isCancellable;
        private bool _isCancelled;
        private double _progress;
        private string _progressMessage;

        public ProgressLightbox(string host)
        {
            if (String.IsNullOrWhiteSpace(host))
            {
                throw new ArgumentException("Value cannot be null or whitespace.", nameof(host));
            }
            this._host = host;
            this.IsModal = true;
            // IsCancelled is set before Cancelled is raised, so handlers already see the cancelled
            // state.
            this.CancelCommand = ReactiveCommand.Create(() =>
            {
                this.IsCancelled = true;
                this.Cancelled?.Invoke(this, EventArgs.Empty);
            }).DisposeWith(this);
        }

        public ReactiveCommand<Unit, Unit> CancelCommand
        {
            get => this._cancelCommand;
            private set => this.UpdateProperty(ref this._cancelCommand, value);
        }

        public event EventHandler Cancelled;

        public bool Indeterminate
        {
            get => this._indeterminate;
            set => this.UpdateProperty(ref this._indeterminate, value);
        }

        public bool IsCancellable
        {
            get => this._isCancellable;
            set => this.UpdateProperty(ref this._isCancellable, value);
        }

        public bool IsCancelled
        {
            get => this._isCancelled;
            private set => this.UpdateProperty(ref this._isCancelled, value);
        }

        /// <summary>
        /// Progress is a fraction clamped to 0..1, so 1.5 is stored as 1 and -0.2 as 0.
        /// </summary>
        public double Progress
        {
            get => this._progress;
            set
            {
                if (value < 0)
                {
                    value = 0;
                }
                if (value > 1)
                {
                    value = 1;
                }
                this.UpdateProperty(ref this._progress, value);
            }
        }

        public string ProgressMessage
        {
            get => this._progressMessage;
            set => this.UpdateProperty(ref this._progressMessage, value);
        }

        /// <summary>
        /// Show returns at once. The request task is handed to Forget instead of being returned, so
        /// the caller never observes the request finishing.
        /// </summary>
        public void Show()
        {
            Task.Run(() =>
            {
                var request = new LightboxRequest(this, _host, UserInputPriority.Background);
                request.Send();
                request.Wait();
                if (request.IsCancelled)
                {
                    this.Dismiss();
                }
            }).Forget();
        }
    }
}
