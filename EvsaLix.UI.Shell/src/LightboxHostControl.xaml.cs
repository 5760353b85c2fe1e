/*
 * Hosts one lightbox at a time in an overlay, driven only by changes to the Lightbox dependency
 * property, which show, swap or hide it through the Root control's fade animations. Teardown and
 * swap completion wait for Root's Hidden event, so the Lightbox value and what is on screen can
 * differ while a fade runs. When the lightbox is a ProgressLightbox, its Progress and
 * Indeterminate values are copied to the owning window's taskbar progress until it is replaced.
 * Escape and clicks outside the content dismiss the lightbox unless it is modal.
 */
using System;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using EvsaLix.Extensions;
using EvsaLix.UI.Controls;
using EvsaLix.UI.UserInput;
using ReactiveUI;

namespace EvsaLix.UI.Shell
{
    public sealed partial class LightboxHostControl : UserControl, IDisposable
    {
        /// <summary>
        /// Every show, swap and hide starts from a change to this property, handled in
        /// WhenLightboxChanges.
        /// </summary>
        public static readonly DependencyProperty LightboxProperty = DependencyProperty.Register(
            nameof(Lightbox), typeof(Lightbox), typeof(LightboxHostControl),
            new PropertyMetadata(null, WhenLightboxChanges));

        /// <summary>
        /// Holds one subscription per ProgressLightbox, keyed by the lightbox, so that unhooking
        /// disposes only that one; Dispose releases any that remain.
        /// </summary>
        private readonly KeyedCompositeDisposable<ProgressLightbox> _progressRegistrations =
            new KeyedCompositeDisposable<ProgressLightbox>();

        /// <summary>
        /// Set by SwapLightbox and cleared in WhenFadeOutCompletes, it tells the fade-out handler
        /// that the hide was part of a swap and the new lightbox still has to be shown.
        /// </summary>
        private bool _swapping;

        public LightboxHostControl()
        {
            InitializeComponent();
            // Starting collapsed and not hit-testable keeps the empty overlay from blocking input
            // to the window beneath until a lightbox is set.
            IsHitTestVisible = false;
            Visibility = Visibility.Collapsed;
            // Hiding the overlay and finishing a swap both happen here, after Root finishes
            // fading, not at the moment Lightbox changes.
            Root.Hidden += WhenFadeOutCompletes;
        }

        public Lightbox Lightbox
        {
            get { return (Lightbox) GetValue(LightboxProperty); }
            set { SetValue(LightboxProperty, value); }
        }

        /// <summary>
        /// Returns false when there is no lightbox or it is modal, and leaves the Lightbox property
        /// unchanged; closing is left to the lightbox's own Dismiss.
        /// </summary>
        public bool TryToCloseLightbox()
        {
            if (Lightbox != null && Lightbox.IsModal == false)
            {
                Lightbox.Dismiss();
                return true;
            }

            return false;
        }

        public void Dispose()
        {
            _progressRegistrations.Dispose();
        }

        private void HideLightbox()
        {
            // The hide is queued on the dispatcher, so it runs after the current property-change
            // callback has returned.
            Dispatcher.BeginInvoke(new Action(() => Root.Hide()));
        }

        private void HookupProgressLightbox(ProgressLightbox lightbox)
        {
            if (lightbox == null)
            {
                return;
            }

            // A change to either value pushes both to the taskbar on the UI thread; for example
            // Progress 0.4 with Indeterminate false gives the Normal state at 0.4.
            _progressRegistrations.AddDisposable(lightbox,
                lightbox.WhenAnyValue(l => l.Progress).CombineLatest(lightbox.WhenAnyValue(l => l.Indeterminate),
                        (progress, indeterminate) =>
                        {
                            return new
                            {
                                Progress = progress,
                                Indeterminate = indeterminate,
                            };
                        })
                    .ObserveOnUIScheduler()
                    .Subscribe(p =>
                    {
                        // Updates that arrive while the host is hidden are dropped, and they are
                        // not replayed later unless one of the two values changes again.
                        if (!IsVisible)
                        {
                            return;
                        }

                        Window window = Window.GetWindow(this);
                        if (window?.TaskbarItemInfo == null)
                        {
                            return;
                        }

                        try
                        {
                            if (p.Indeterminate)
                            {
                                window.TaskbarItemInfo.ProgressState = System.Windows.Shell.TaskbarItemProgressState.Indeterminate;
                                window.TaskbarItemInfo.ProgressValue = 1.0;
                            }
                            else
                            {
                                window.TaskbarItemInfo.ProgressState = System.Windows.Shell.TaskbarItemProgressState.Normal;
                                window.TaskbarItemInfo.ProgressValue = p.Progress;
                            }
                        }
                        catch (InvalidOperationException)
                        {
                            // That means the window isn't visible right now. Discard.
                        }
                    }));
        }

        /// <summary>
        /// Clicks outside the content close only non-modal lightboxes, through the same check as
        /// Escape.
        /// </summary>
        private void OnClickedOutsideContent(object sender, EventArgs e)
        {
            TryToCloseLightbox();
        }

        private void ShowLightbox()
        {
            Visibility = Visibility.Visible;
            Root.Content = Lightbox;

            // Live bindings make Root follow later size changes of the shown lightbox;
            // WhenLightboxChanges clears them when the lightbox is replaced.
            BindingOperations.SetBinding(Root, LightboxControl.LightboxWidthProperty, new Binding("Width")
            {
                Source = Lightbox,
            });
            BindingOperations.SetBinding(Root, LightboxControl.LightboxHeightProperty, new Binding("Height")
            {
                Source = Lightbox,
            });

            // Turning on hit testing lets the overlay catch clicks so they do not reach the
            // content underneath.
            IsHitTestVisible = true;

            Dispatcher.BeginInvoke(new Action(() => Root.Show()));

            Window window = Window.GetWindow(this);
            // GetWindow returns null when the control is not in a window, and then no window is
            // activated.
            window?.Activate();
        }

        private void SwapLightbox()
        {
            // The flag must be set before the hide starts, because WhenFadeOutCompletes reads it
            // when the fade ends.
            _swapping = true;
            HideLightbox();
        }

        private void UnhookProgressLightbox(ProgressLightbox lightbox)
        {
            if (lightbox != null)
            {
                _progressRegistrations.Dispose(lightbox);
            }

            // Invoke waits for the taskbar to be reset to None at 0. The reset runs on every
            // Lightbox change, including changes to or from non-progress lightboxes, so leftover
            // taskbar progress is cleared before any new hookup.
            Dispatcher.Invoke(new Action(() =>
            {
                Window window = Window.GetWindow(this);
                if (window?.TaskbarItemInfo == null)
                {
                    return;
                }

                window.TaskbarItemInfo.ProgressState = System.Windows.Shell.TaskbarItemProgressState.None;
                window.TaskbarItemInfo.ProgressValue = 0.0;
            }));
        }

        private void WhenFadeOutCompletes(object sender, EventArgs e)
        {
            // A swap ends here: the old lightbox has faded out, so the new one is shown now.
            if (_swapping)
            {
                _swapping = false;

                // A new lightbox has been swapped into our control, but the fade out happens before the lightbox
                // is actually attached, so that's why we do our own swap logic.
                if (Lightbox != null)
                {
                    ShowLightbox();
                }
            }

            // Clean ourselves up to block our invisible UI.
            if (Lightbox == null)
            {
                // Once no lightbox remains, the initial collapsed, non-hit-testable state is
                // restored and Root drops its content.
                IsHitTestVisible = false;
                Keyboard.ClearFocus();
                Visibility = Visibility.Collapsed;
                Root.Content = null;
            }
        }

        /// <summary>
        /// Escape is marked handled only when a lightbox actually closed, so a modal lightbox
        /// leaves the key to other handlers.
        /// </summary>
        private void WhenKeyIsPreviewed(object sender, KeyEventArgs e)
        {
            if (e.Handled)
            {
                return;
            }

            if (Visibility != Visibility.Visible)
            {
                return;
            }

            if (e.Key == Key.Escape)
            {
                e.Handled = TryToCloseLightbox();
            }
        }

        private static void WhenLightboxChanges(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is LightboxHostControl lightbox))
            {
                return;
            }

            var newLightbox = e.NewValue as Lightbox;
            var oldLightbox = e.OldValue as Lightbox;

            // Both calls accept null, so non-progress lightboxes pass through; the old
            // subscription is released before the new one is added.
            lightbox.UnhookProgressLightbox(oldLightbox as ProgressLightbox);
            lightbox.HookupProgressLightbox(newLightbox as ProgressLightbox);

            if (oldLightbox != null)
            {
                // Clearing the bindings alone would reset the size to the property default;
                // copying the old lightbox's size keeps Root at that size while it fades out.
                BindingOperations.ClearBinding(lightbox.Root, LightboxControl.LightboxWidthProperty);
                BindingOperations.ClearBinding(lightbox.Root, LightboxControl.LightboxHeightProperty);

                lightbox.Root.LightboxWidth = oldLightbox.Width;
                lightbox.Root.LightboxHeight = oldLightbox.Height;
            }

            // No new lightbox means hide; replacing an existing one means hide first and show
            // after the fade; setting one where there was none shows it at once.
            if (newLightbox == null)
            {
                lightbox.HideLightbox();
            }
            else if (oldLightbox != null)
            {
                lightbox.SwapLightbox();
            }
            else
            {
                lightbox.ShowLightbox();
            }
        }
    }
}
