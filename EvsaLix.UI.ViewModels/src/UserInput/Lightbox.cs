/*
 * View model base for content shown in a LightboxHostViewModel. The host sets Host when it shows
 * the lightbox, and the lightbox calls Host.Close(this) to detach itself. Dismiss runs a one-shot
 * sequence guarded by an interlocked flag: the cancellable Dismissing event, then IsDismissed, the
 * Dismissed event, disposal and detaching. Close detaches without raising either event.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using EvsaLix.UI.ViewModels;
using ReactiveUI;
namespace EvsaLix.UI.UserInput
{
    public abstract class Lightbox : ViewModelBase, ILightbox
    {
        /// <summary>
        /// 0 when idle, 1 once a dismissal is under way or complete. It returns to 0 only when a
        /// handler cancels.
        /// </summary>
        private Int32 _dismissing;
        private double _height;
        private String _id;
        private Boolean _isDismissed;
        private Boolean _isFullScreen;
        private double _width;

        protected Lightbox()
        {
            // Runs Dismiss through Task.Run, so Dismissing and Dismissed handlers run off the
            // invoking thread.
            DismissCommand = ReactiveCommand.CreateFromTask(async (CancellationToken token) => await Task.Run(() => Dismiss(), token).ConfigureAwait(false));
            Height = Double.NaN;
            Width = double.NaN;
            Id = Guid.NewGuid().ToString();
        }

        public LightboxHostViewModel Host { get; internal set; }

        public Boolean IsClosed { get; private set; }

        public String Id
        {
            get { return _id; }
            set { this.UpdateProperty(ref _id, value); }
        }

        public Boolean IsModal { get; set; }

        public ICommand DismissCommand { get; }

        public Boolean IsDismissed
        {
            get { return _isDismissed; }
            private set { this.UpdateProperty(ref _isDismissed, value); }
        }

        public double Width
        {
            get { return _width; }
            set { this.UpdateProperty(ref _width, value); }
        }

        public double Height
        {
            get { return _height; }
            set { this.UpdateProperty(ref _height, value); }
        }

        public Boolean IsFullScreen
        {
            get { return _isFullScreen; }
            set { this.UpdateProperty(ref _isFullScreen, value); }
        }

        /// <summary>
        /// True only while the host's current lightbox is this instance and the host is visible.
        /// </summary>
        public Boolean IsVisible => ReferenceEquals(this, Host?.Lightbox) ? Host.IsVisible : false;

        public void Close()
        {
            IsClosed = true;
            DetachFromHost();
        }

        public virtual void Dismiss()
        {
            // Lets a single caller at a time proceed, so concurrent calls raise the events at most
            // once.
            if (Interlocked.CompareExchange(ref _dismissing, 1, 0) != 0)
            {
                return;
            }

            if (IsDismissed)
            {
                return;
            }

            var args = new LightboxDismissingEventArgs();

            Dismissing?.Invoke(this, args);

            if (args.Cancel)
            {
                // Resets the flag so a later Dismiss can try again.
                Interlocked.CompareExchange(ref _dismissing, 0, 1);
                return;
            }

            IsDismissed = true;
            Dismissed?.Invoke(this, EventArgs.Empty);

            ((IDisposable)this).Dispose();

            IsClosed = true;
            DetachFromHost();
        }

        public event EventHandler Dismissed;

        public event EventHandler<LightboxDismissingEventArgs> Dismissing;

        protected override ValueTask DisposeAsync(Boolean disposing)
        {
            Close();
            return base.DisposeAsync(disposing);
        }

        private void DetachFromHost()
        {
            Host?.Close(this);
        }
    }
}
