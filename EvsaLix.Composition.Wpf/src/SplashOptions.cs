using System;

namespace EvsaLix.Composition
{
    /// <summary>
    /// Summary for SplashOptions
    /// </summary>
    public class SplashOptions
    {
        private Lazy<ISplashWindow> _splashWindow;

        /// <summary>
        /// Use the main window as splash
        /// </summary>
        public void EnableMainWindowAsSplash()
        {
            SplashIsAlsoMainWindow = true;
            IsSplashEnabled = true;
        }

        /// <summary>
        /// Use a custom splash
        /// </summary>
        public void EnableSplash(Func<ISplashWindow> createSplashWindow)
        {
            // The factory runs on first GetSplashWindow, which is on the splash task.
            _splashWindow = new Lazy<ISplashWindow>(createSplashWindow);
            SplashIsAlsoMainWindow = false;
            IsSplashEnabled = true;
        }

        /// <summary>
        /// Only true after EnableMainWindowAsSplash; then ConfigureSplash starts no separate splash
        /// window.
        /// </summary>
        public bool SplashIsAlsoMainWindow { get; private set; }

        public bool IsSplashEnabled { get; private set; }

        /// <summary>
        /// Throws NullReferenceException unless EnableSplash was called, since _splashWindow is set
        /// only there.
        /// </summary>
        public ISplashWindow GetSplashWindow()
        {
            return _splashWindow.Value;
        }
    }
}
