/*
 * Collects the settings the WPF application starts with: shutdown mode, whether the host lifetime
 * follows the application, initializer instances and a lazily created main window. ConfigureWpf
 * fills the internal HostStartProgress and SplashOptions before passing the object to
 * WpfApplication.Start.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace EvsaLix.Composition
{
    public class WpfOptions
    {
        private readonly List<IWpfInitializer> _initializers;
        private readonly List<IWpfWindowInitializer> _windowInitializers;
        private Lazy<Window> _window;

        public WpfOptions()
        {
            // LinkHostLifetime starts true, so ConfigureWpf switches the host to NoOpLifetime
            // unless the configure delegate sets it to false.
            ShutdownMode = ShutdownMode.OnMainWindowClose;
            LinkHostLifetime = true;

            _initializers = new List<IWpfInitializer>();
            _windowInitializers = new List<IWpfWindowInitializer>();
        }

        public ShutdownMode ShutdownMode { get; set; }

        public bool LinkHostLifetime { get; set; }

        public IReadOnlyList<IWpfInitializer> WpfInitializers { get { return this._initializers; } }

        public IReadOnlyList<IWpfWindowInitializer> WpfWindowInitializers { get { return this._windowInitializers; } }

        internal IHostStartProgress HostStartProgress { get; set; }

        internal SplashOptions SplashOptions { get; set; }

        public void AddInitializer(IWpfInitializer initializer)
        {
            if (initializer == null)
            {
                throw new ArgumentNullException(nameof(initializer));
            }
            this._initializers.Add(initializer);
        }

        /// <summary>
        /// Unlike AddInitializer, this returns this so that calls can be chained.
        /// </summary>
        public WpfOptions AddWindowInitializer(IWpfWindowInitializer initializer)
        {
            if (initializer == null)
            {
                throw new ArgumentNullException(nameof(initializer));
            }
            this._windowInitializers.Add(initializer);
            return this;
        }

        /// <summary>
        /// Throws until UseWindow has been called. After that, the factory runs on the first call
        /// only, and later calls return the same window.
        /// </summary>
        public Window GetWindow()
        {
            if (this._window == null)
            {
                throw new InvalidOperationException("A main window has not been enabled. Call UseWindow with the desired main window type.");
            }
            return this._window.Value;
        }

        /// <summary>
        /// Replaces any earlier factory, so the last call before GetWindow wins. A call after
        /// GetWindow makes the next GetWindow create a new window.
        /// </summary>
        public void UseWindow(Func<Window> windowCreator)
        {
            this._window = new Lazy<Window>(windowCreator);
        }
    }
}
