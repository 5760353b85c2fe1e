using System;
using System.Diagnostics;
using System.Windows;
using EvsaLix.Extensions;
using EvsaLix.UI.Views;

namespace EvsaLix.UI.Shell.Composition
{
    /// <summary>
    /// Represents the entry point for the WPF application
    /// </summary>
    public sealed class WindowedWpfApplication : IApplication
    {
        private readonly IShell _mainShell;

        /// <summary>
        /// Creates a WPF windowed application
        /// </summary>
        /// <param name="mainShell">The main window</param>
        public WindowedWpfApplication(IShell mainShell)
        {
            _mainShell = mainShell ?? throw new ArgumentNullException(nameof(mainShell));
        }

        /// <inheritdoc />
        public void Restart()
        {
            // Runs on the main UI thread, since the shell window may only be closed from its own
            // dispatcher.
            UserInterfaceTask.OnMain.Invoke(() =>
            {
                // Subscribed before Close so the new process starts only after the current shell
                // has finished closing.
                _mainShell.Closed += delegate
                {
                    // Start another instance
                    Process.Start(System.Windows.Application.ResourceAssembly.Location, "--restart");
                };
                // A new handler is added on every call, so calling Restart twice before the window
                // closes starts two instances.
                _mainShell.Close();
            });
        }

        /// <inheritdoc />
        public void Shutdown()
        {
            UserInterfaceTask.OnMain.Invoke(() =>
            {
                _mainShell.Close();
            });
        }
    }
}
