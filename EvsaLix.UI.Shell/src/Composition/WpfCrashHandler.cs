/*
 * Hooks the application dispatcher's unhandled exceptions and sorts each one. Fatal exceptions are
 * logged and left unhandled. Any other exception is marked handled, so the dispatcher keeps
 * running. Without a debugger attached every exception counts as fatal. With a debugger attached,
 * an exception whose stack trace or inner exception's stack trace mentions the WPF visual tree
 * diagnostics service is ignored. Dispose removes the hook.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Threading;
using EvsaLix.Diagnostics;
using EvsaLix.Extensions;

namespace EvsaLix.UI.Shell.Composition
{
    internal sealed class WpfCrashHandler : IDisposable
    {
        private readonly System.Windows.Application _application;

        public WpfCrashHandler(System.Windows.Application application)
        {
            _application = application ?? throw new ArgumentNullException(nameof(application));
            // Without a dispatcher nothing is subscribed; Dispose makes the same check before
            // unsubscribing.
            if (application.Dispatcher != null)
            {
                application.Dispatcher.UnhandledException += WhenDispatcherUnhandledExceptionOccurs;
            }
        }

        private void WhenDispatcherUnhandledExceptionOccurs(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            if (IsFatalError(e.Exception))
            {
                HandleFatalError(e.Exception);
            }
            else
            {
                // Setting Handled stops WPF from treating the exception as unhandled; on the fatal
                // path it stays false, so the crash goes ahead after logging.
                e.Handled = true;
            }
        }

        private static void HandleFatalError(Exception ex)
        {
            LogFatalError(ex);
        }

        private static bool IsExceptionFromWpfTap(Exception ex)
        {
            if (ex == null)
            {
                return false;
            }
            return ex.StackTrace.CaseInsensitiveContains("Microsoft.XamlDiagnostics.WpfTap.WpfVisualTreeService");
        }
        
        private static bool IsFatalError(Exception exception)
        {
            if (Debugger.IsAttached)
            {
                // Only the exception and its immediate inner exception are checked, not deeper
                // inner exceptions.
                if (IsExceptionFromWpfTap(exception) || IsExceptionFromWpfTap(exception.InnerException))
                {
                    return false;
                }
            }

            return true;
        }

        private static void LogFatalError(Exception exception)
        {
            if (exception != null)
            {
                // The null-conditional calls mean that if the factory or logger is missing, the
                // fatal entry is skipped without throwing.
                AppLogger.DefaultFactory?.Logger?.Fatal(exception, "A fatal error caused the application to crash");
            }
            else
            {
                AppLogger.DefaultFactory?.Logger?.Fatal("A fatal error caused the application to crash");
            }
            // The logger is disposed right after the fatal entry is written, because the
            // application is about to terminate.
            AppLogger.DefaultFactory?.Logger?.TryDispose();
        }
        
        public void Dispose()
        {
            if (_application.Dispatcher != null)
            {
                _application.Dispatcher.UnhandledException -= WhenDispatcherUnhandledExceptionOccurs;
            }
        }
    }
}
