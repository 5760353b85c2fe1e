using System;
using System.Windows;
using EvsaLix.Composition;
using EvsaLix.UI.ViewModels;

namespace EvsaLix.UI.Shell.Composition
{
    /// <summary>
    /// Used to configure a window prior to it being shown
    /// </summary>
    public sealed class DevExpressWindowInitializer : IWpfWindowInitializer
    {
        private readonly Lazy<WindowViewModel> _windowViewModel;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="windowViewModel">The view-model associated with the window</param>
        public DevExpressWindowInitializer(Lazy<WindowViewModel> windowViewModel)
        {
            _windowViewModel = windowViewModel ?? throw new ArgumentNullException(nameof(windowViewModel));
        }

        /// <inheritdoc />
        /// <remarks>
        /// <para>This is where the loaded Ribbon Window is suspended to state that it is in state of loading.</para>
        /// <para>Later on the Ribbon Window resumes after the DevExpress resources are initialized</para>
        /// </remarks>
        public void Initialize(Window window)
        {
            // Only the three shell window types are suspended; any other window just receives its
            // DataContext.
            switch (window)
            {
                case ShellRibbonWindow ribbonWindow: ribbonWindow.SuspendLayout(); break;
                case ShellToolBarWindow toolBarWindow: toolBarWindow.SuspendLayout(); break;
                case ShellWindow shellWindow: shellWindow.SuspendLayout(); break;
            }

            // Reading Value creates the window view-model on first use, after the layout is
            // suspended, so it is not built before a window asks for it.
            window.DataContext = _windowViewModel.Value;
        }
    }
}
