/*
 * Adapts a splash window wrapper to the WPF window-initializer interface by handing each
 * initialized window to SetWrappedWindow; a null wrapper is rejected at construction.
 */
using System;
using System.Windows;
using EvsaLix.Composition;

namespace EvsaLix.UI.Shell.Composition
{
    public class SplashWrapperInitializer : IWpfWindowInitializer
    {
        private readonly ISplashWindowWrapper _splashWindowWrapper;

        public SplashWrapperInitializer(ISplashWindowWrapper splashWindowWrapper)
        {
            _splashWindowWrapper = splashWindowWrapper ?? throw new ArgumentNullException(nameof(splashWindowWrapper));
        }

        public void Initialize(Window window)
        {
            _splashWindowWrapper.SetWrappedWindow(window);
        }
    }
}
