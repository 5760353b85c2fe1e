/*
 * Sets up crash handling as soon as it is constructed. It registers a recovery callback and a
 * "--recover" restart argument with ApplicationRecoveryHelper, and it subscribes to AppDomain
 * unhandled exceptions. The recovery callback logs, then blocks until the shutdown broadcaster has
 * processed a Crash shutdown notification. An unhandled exception is logged as fatal, and then the
 * default logger is disposed. Dispose only removes the AppDomain subscription and leaves the
 * recovery and restart registrations in place.
 */
using System;

using EvsaLix.Diagnostics;
using EvsaLix.Extensions;

namespace EvsaLix.UI.Shell.Composition
{
    /// <summary>
    ///     Centralized crash and recovery handling.
    /// </summary>
    internal sealed class CrashHandler : IDisposable
    {
        public CrashHandler(IShutdownBroadcaster shutdownBroadcaster, ApplicationArguments applicationArguments)
        {
            ApplicationRecoveryHelper.RegisterForRecovery(_ =>
                                                          {
                                                              AppLogger.DefaultFactory?.Logger?.Information("Recovery handler executing");

                                                              // Wait keeps the recovery callback from returning
                                                              // before the crash shutdown notification task has
                                                              // completed.
                                                              shutdownBroadcaster.NotifyOfShutdown(ShutdownCause.Crash, applicationArguments, null)
                                                                                 .Wait();
                                                          }, TimeSpan.FromSeconds(5));

            ApplicationRecoveryHelper.RegisterForRestart("--recover");
            AppDomain.CurrentDomain.UnhandledException += WhenAppDomainUnhandledExceptionOccurs;
        }

        private void WhenAppDomainUnhandledExceptionOccurs(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject need not be an Exception; the as-cast then gives null, and the
            // message is logged without an exception.
            HandleFatalError(e.ExceptionObject as Exception);
        }

        private static void HandleFatalError(Exception ex)
        {
            LogFatalError(ex);
        }

        private static void LogFatalError(Exception exception)
        {
            // Every logger access is null-conditional, so a missing factory or logger skips
            // logging instead of throwing inside the crash path.
            if (exception != null)
                AppLogger.DefaultFactory?.Logger?.Fatal(exception, "A fatal error caused the application to crash");
            else
                AppLogger.DefaultFactory?.Logger?.Fatal("A fatal error caused the application to crash");

            AppLogger.DefaultFactory?.Logger?.TryDispose();
        }

        public void Dispose()
        {
            AppDomain.CurrentDomain.UnhandledException -= WhenAppDomainUnhandledExceptionOccurs;
        }
    }
}
