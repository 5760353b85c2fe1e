using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace EvsaLix.UI.Shell
{
    /// <summary>
    /// Keeps the shell content disabled while a lightbox is visible and routes Tab and Escape to
    /// the lightbox.
    /// </summary>
    public sealed class LightboxHostHandler
    {
        private readonly ContentControl _contentHost;
        private readonly LightboxHostControl _lightboxHost;
        private readonly Window _window;

        public LightboxHostHandler(Window window, LightboxHostControl lightboxHost, ContentControl contentHost)
        {
            _window = window;
            _lightboxHost = lightboxHost;
            _contentHost = contentHost;

            lightboxHost.IsVisibleChanged += WhenLightboxVisibilityChanges;
        }

        /// <summary>
        /// Returns true if the key has been handled.
        /// </summary>
        public bool HandleKey(Key key)
        {
            // Here we do the tab trick we all use to make the lightbox control focus once it comes into visibility.
            // Specifically, place the keyboard focus in the lightbox when it's made visible. The user also may want
            // to tab within it, but only so far as the lightbox will allow.
            if (key == Key.Tab && _lightboxHost.IsVisible && _lightboxHost.IsKeyboardFocusWithin == false)
            {
                // Consumes the first Tab so focus lands inside the lightbox rather than on the
                // disabled shell behind it.
                _lightboxHost.MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
                return true;
            }

            // We won't ever give control to the children of the shell when a lightbox is visible.
            // The only thing the children can see is our lightbox host which manages showing a lightbox. We cannot
            // trust the user to handle the keyboard navigation (ie. if they forget to check if a lightbox is visible
            // before firing off a shortcut that would go all the way up to the Shell. So, we trap the keystroke here
            // to avoid that complicated weirdness.
            return _lightboxHost.Visibility == Visibility.Visible && key == Key.Escape && _lightboxHost.TryToCloseLightbox();
        }

        private void WhenLightboxVisibilityChanges(object sender, DependencyPropertyChangedEventArgs e)
        {
            var visible = _lightboxHost.Visibility == Visibility.Visible;
            // Disabling the content host stops mouse and keyboard input from reaching the shell
            // beneath the overlay.
            _contentHost.IsEnabled = !visible;

            // If, upon closing a lightbox, no control has focus, focus the next control in the shell window.
            if (!visible && _window.IsActive && Keyboard.FocusedElement == null)
            {
                _window.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            }
        }
    }
}
