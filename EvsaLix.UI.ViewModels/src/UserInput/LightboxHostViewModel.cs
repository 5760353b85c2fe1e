/*
 * Shows at most one Lightbox at a time from a LightboxRequest. Show and Close take the same lock
 * so attaching and detaching cannot interleave. Both ends of the link, the host's Lightbox and the
 * lightbox's Host, are set or cleared together.
 */
using System;
using EvsaLix.UI.Requests;
using EvsaLix.UI.ViewModels;
using EvsaLix.UI.Views;
using ReactiveUI;
namespace EvsaLix.UI.UserInput
{
    public class LightboxHostViewModel : ViewModelBase, IUIRequestHost<LightboxRequest>, IVisibleAware
    {
        private Boolean _isVisible;
        private Lightbox _lightbox;
        private readonly Object _gate = new Object();

        public LightboxHostViewModel(String name)
        {
            // Whitespace-only names are rejected too, still with ArgumentNullException.
            if (String.IsNullOrWhiteSpace(name))
            {
                throw new ArgumentNullException(nameof(name));
            }

            Name = name;
        }

        public Lightbox Lightbox
        {
            get { return _lightbox; }
            set { this.UpdateProperty(ref _lightbox, value); }
        }

        public String Name { get; }

        public Boolean IsVisible
        {
            get { return _isVisible; }
            set { this.UpdateProperty(ref _isVisible, value); }
        }

        public System.IObservable<Boolean> VisibleChange => this.WhenAnyValue(x => x.IsVisible);

        /// <summary>
        /// With null, the current lightbox is closed. Otherwise the call is ignored unless the
        /// argument is the current lightbox, so a displaced lightbox cannot hide its replacement.
        /// </summary>
        public void Close(Lightbox lightbox)
        {
            lock (_gate)
            {
                if (lightbox == null)
                {
                    DetachAndClose();
                    return;
                }

                if (!ReferenceEquals(Lightbox, lightbox))
                {
                    return;
                }

                DetachAndClose();
            }
        }

        private void DetachAndClose()
        {
            var current = Lightbox;
            if (current != null)
            {
                Lightbox = null;
                current.Host = null;
            }

            IsVisible = false;
        }

        public void Close()
        {
            Close(null);
        }

        public void Show(LightboxRequest request)
        {
            if (request == null)
            {
                throw new ArgumentNullException(nameof(request));
            }

            var lightbox = request.Lightbox as Lightbox;
            if (lightbox == null)
            {
                throw new InvalidOperationException("Only Lightbox types can be shown with this host.");
            }

            lock (_gate)
            {
                if (request.IsCancelled)
                {
                    return;
                }

                // The previous lightbox is unlinked without being closed or dismissed, and no
                // events are raised for it.
                if (Lightbox != null)
                {
                    Lightbox.Host = null;
                }

                Lightbox = lightbox;
                Lightbox.Host = this;
                // Rechecks after attaching, since the lightbox may have been disposed or the
                // request cancelled meanwhile. In that case the link is undone and the host stays
                // hidden.
                if (Lightbox.IsDisposed || request.IsCancelled)
                {
                    DetachAndClose();
                    return;
                }

                IsVisible = true;
            }
        }
    }
}
