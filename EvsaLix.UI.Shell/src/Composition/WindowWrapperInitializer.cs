/*
 * Passes the WPF window it is initialized with to the injected window wrapper, so the wrapper then
 * acts on that window. The constructor rejects a null wrapper.
 */
using System;
using System.Windows;
using EvsaLix.Composition;
using EvsaLix.UI.Views;

namespace EvsaLix.UI.Shell.Composition
{
    public class WindowWrapperInitializer : IWpfWindowInitializer
    {
        private readonly IWindowWrapper _windowWrapper;

        public WindowWrapperInitializer(IWindowWrapper windowWrapper)
        {
            _windowWrapper = windowWrapper ?? throw new ArgumentNullException(nameof(windowWrapper));
        }

        public void Initialize(Window window)
        {
            _windowWrapper.SetWrappedWindow(window);
        }
    }
}
