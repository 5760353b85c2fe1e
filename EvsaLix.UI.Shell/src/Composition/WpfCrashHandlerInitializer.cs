/*
 * Creates a crash handler for the given application during initialization and disposes it later,
 * which removes the handler's dispatcher subscription.
 */
using System;
using System.Windows;
using EvsaLix.Composition;

namespace EvsaLix.UI.Shell.Composition
{
    /// <summary>
    ///     Represents an application level exception handler
    /// </summary>
    public sealed class WpfCrashHandlerInitializer : IWpfInitializer, IDisposable
    {
        private WpfCrashHandler _wpfCrashHandler;

        public void Initialize(System.Windows.Application application)
        {
            _wpfCrashHandler = new WpfCrashHandler(application);
        }

        public void Dispose()
        {
            _wpfCrashHandler?.Dispose();
            // Clearing the field makes a second Dispose call a no-op.
            _wpfCrashHandler = null;
        }
    }
}
