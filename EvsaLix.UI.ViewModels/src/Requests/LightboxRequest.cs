/*
 * Ties a lightbox to a UI request, so that the request cancels itself once the lightbox is
 * disposed, dismissed or, for a progress lightbox, cancelled. The constructor subscribes to those
 * events at once. Every subscription goes into one composite, which Cleanup disposes; UIRequest
 * runs Cleanup inside Cancel and Handle, and Dispose calls it directly. The static Send methods
 * differ only in the priority they pass to the constructor, and all of them post through
 * UIRequestHub.GetCorrectHub.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using EvsaLix.Extensions;
using EvsaLix.UI.UserInput;

namespace EvsaLix.UI.Requests
{
    public sealed class LightboxRequest : UIRequest, IDisposable
    {
        /// <summary>
        /// Owns every event subscription made on the lightbox; disposing it detaches them all
        /// together.
        /// </summary>
        private CompositeDisposable _cleanupDisposable;

        public LightboxRequest(ILightbox lightbox, string host = "MainInputProvider", UserInputPriority priority = UserInputPriority.Normal)
            : base(priority, host)
        {
            this.Lightbox = lightbox ?? throw new System.ArgumentNullException(nameof(lightbox));
            this.AttachToLightbox(lightbox);
        }

        public ILightbox Lightbox { get; }

        public void Dispose()
        {
            // Dispose only detaches the subscriptions. Unlike AlertRequest, it neither cancels nor
            // handles the request, so a queued request stays pending.
            this.Cleanup();
        }

        /// <inheritdoc/>
        protected override void Cleanup()
        {
            this._cleanupDisposable?.Dispose();
            base.Cleanup();
        }

        public static LightboxRequest SendHighPriority(ILightbox lightbox, string host, UIRequestHub hub = null)
        {
            LightboxRequest request = new LightboxRequest(lightbox, host, UserInputPriority.High);
            request.Send(UIRequestHub.GetCorrectHub(hub));
            return request;
        }

        public static LightboxRequest SendLowPriority(ILightbox lightbox, string host, UIRequestHub hub = null)
        {
            LightboxRequest request = new LightboxRequest(lightbox, host, UserInputPriority.Low);
            request.Send(UIRequestHub.GetCorrectHub(hub));
            return request;
        }

        public static LightboxRequest SendNormalPriority(ILightbox lightbox, string host, UIRequestHub hub = null)
        {
            LightboxRequest request = new LightboxRequest(lightbox, host);
            request.Send(UIRequestHub.GetCorrectHub(hub));
            return request;
        }

        private void AttachToLightbox(ILightbox lightbox)
        {
            // StartWith pushes the lightbox itself before any event, so a lightbox that is already
            // disposed, dismissed or cancelled cancels the request during this constructor, before
            // it is ever sent.
            this._cleanupDisposable = new CompositeDisposable();

            //Cancel the request if the lightbox is disposed
            Observable
                .FromEventPattern<AsyncEventHandler, AsyncEventArgs>(
                    h => lightbox.Disposed += h,
                    h => lightbox.Disposed -= h)
                .Select(args => args.Sender as ILightbox)
                .StartWith(lightbox)
                .Subscribe(l =>
                {
                    // Cancel returns at once when the request is already cancelled or handled, so
                    // repeated events have no further effect.
                    if(l.IsDisposed)
                    {
                        this.Cancel();
                    }
                })
                .DisposeWith(this._cleanupDisposable);


            //Cancel the request if the lightbox is dismissed
            Observable
                .FromEventPattern(
                    h => lightbox.Dismissed += h,
                    h => lightbox.Dismissed -= h)
                .Select(args => args.Sender as ILightbox)
                .StartWith(lightbox)
                .Subscribe(l =>
                {
                    if(l.IsDismissed)
                    {
                        this.Cancel();
                    }
                })
                .DisposeWith(this._cleanupDisposable);

            //Cancel the request if the lightbox is a progress lightbox and it is cancelled
            if(lightbox is ProgressLightbox progressLightbox)
            {
                // Only a progress lightbox has a Cancelled event, so this third subscription
                // exists only for that type.
                Observable
                    .FromEventPattern(
                        h => progressLightbox.Cancelled += h,
                        h => progressLightbox.Cancelled -= h)
                    .Select(args => args.Sender as ProgressLightbox)
                    .StartWith(progressLightbox)
                    .Subscribe(l =>
                    {
                        if(l.IsCancelled)
                        {
                            this.Cancel();
                        }
                    })
                    .DisposeWith(this._cleanupDisposable);
            }
        }
    }
}
