/*
 * Ties a shell's Closing event to an ordered shutdown sequence and records unhandled exceptions so
 * that a later close is reported as a fault. The constructor hooks the AppDomain and WPF
 * dispatcher exception events, and each handler stores the exception in _fatalError. When a close
 * is attempted, the Closing lambda may cancel automated runs, then shows an indeterminate progress
 * dialog and asks the shutdown broadcaster for a request. If that request asks to cancel, it
 * cancels the close; otherwise it sends a shutdown notification with cause Fault or User.
 * _fatalError and _shutdownProgress are shared between the exception handlers, the spinner helpers
 * and the Closing lambda.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using EvsaLix.Diagnostics;
using EvsaLix.UI.UserInput;

namespace EvsaLix.UI.Views
{
    public sealed class WindowCloseAttachment : IWindowAttachment
    {
        private readonly ApplicationArguments _arguments;

        private readonly IDialogHost _dialogHost;

        private readonly IAppLogger _appLogger;

        private readonly IShutdownBroadcaster _shutdownBroadcaster;

        /// <summary>
        /// Holds the most recent unhandled exception from either handler, with later ones
        /// overwriting earlier ones; while it is non-null a close is treated as a fault and this
        /// exception goes into the notification.
        /// </summary>
        private Exception _fatalError;

        /// <summary>
        /// Holds the progress dialog that is showing, or null when none is; only
        /// ShowShutdownSpinner and HideShutdownSpinner create or dispose it.
        /// </summary>
        private IProgressUpdater _shutdownProgress;

        public WindowCloseAttachment(
            ApplicationArguments arguments,
            IShutdownBroadcaster shutdownBroadcaster,
            IDialogHost dialogHost,
            IAppLogger appLogger)
        {
            _arguments = arguments ?? throw new ArgumentNullException(nameof(arguments));
            _shutdownBroadcaster = shutdownBroadcaster ?? throw new ArgumentNullException(nameof(shutdownBroadcaster));
            _dialogHost = dialogHost ?? throw new ArgumentNullException(nameof(dialogHost));
            _appLogger = appLogger;

            // Subscribing in the constructor means a failure is recorded even when it happens
            // before any close attempt.
            AppDomain.CurrentDomain.UnhandledException += WhenUnhandledDomainExceptionIsThrown;

            // The dispatcher handler is hooked only when a WPF Application with a dispatcher
            // exists at construction time.
            if (System.Windows.Application.Current?.Dispatcher != null)
            {
                System.Windows.Application.Current.Dispatcher.UnhandledException += WhenUnhandledDispatcherExceptionIsThrown;
            }
        }

        public void AttachToWindow(IShell shell)
        {
            shell.Closing += async (sender, args) =>
            {
                // A close that another Closing handler already cancelled is left untouched.
                if (args.Cancel)
                {
                    return;
                }

                await args.HandleAsync(async () =>
                {
                    // In an automated run the close is cancelled unless AllowAutomationClose is
                    // set or Ctrl+Shift is held; for example, with AllowAutomationClose false and
                    // only Shift down, Cancel becomes true and the method returns before any
                    // dialog appears.
                    if (_arguments.IsAutomated)
                    {
                        // Allow closing if [Ctrl]+[Shift] is held down.
                        bool isCloseShortcutDown = false;
                        if (System.Windows.Application.Current?.Dispatcher != null)
                        {
                            isCloseShortcutDown = System.Windows.Application.Current.Dispatcher.Invoke(() =>
                                Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift)
                            ) && (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl));
                        }

                        if (!_arguments.AllowAutomationClose)
                        {
                            if (!isCloseShortcutDown)
                            {
                                // Do not close if running automated.
                                args.Cancel = true;
                                return;
                            }
                        }
                    }

                    ShowShutdownSpinner();

                    // The cause depends only on whether an unhandled exception has been recorded
                    // by the time of the close.
                    ShutdownCause cause = _fatalError != null ? ShutdownCause.Fault : ShutdownCause.User;

                    ShutdownRequest request = null;
                    // If the request throws, the error is logged and request stays null, so
                    // shutdown goes on as if nobody had asked to cancel.
                    try
                    {
                        request = await _shutdownBroadcaster.RequestShutdown(cause, _arguments).ConfigureAwait(false);
                    }
                    catch (Exception ex)
                    {
                        _appLogger.Error(ex, "An error occurred during shutdown request");
                    }

                    // A null request counts as no cancellation because of the ?? false.
                    if (request?.CancellationRequested ?? false)
                    {
                        if (_shutdownProgress != null)
                        {
                            // The message is switched to SPResource.Cancelling just before the
                            // dialog is disposed by HideShutdownSpinner.
                            _shutdownProgress.ProgressMessage = SPResource.Cancelling;
                        }
                        HideShutdownSpinner();

                        args.Cancel = true;
                        return;
                    }

                    // Errors from the notification are logged and swallowed, so they do not cancel
                    // the close.
                    try
                    {
                        if (_fatalError != null)
                        {
                            // Notify with fatal error details.
                            await _shutdownBroadcaster.NotifyOfShutdown(ShutdownCause.Fault, _arguments, _fatalError)
                                .ConfigureAwait(false);
                        }
                        else
                        {
                            // Notify as requested by user.
                            await _shutdownBroadcaster.NotifyOfShutdown(ShutdownCause.User, _arguments)
                                .ConfigureAwait(false);
                        }
                    }
                    catch (Exception ex)
                    {
                        _appLogger.Error(ex, "An error occurred during shutdown notification");
                    }
                }).ConfigureAwait(false);
            };
        }

        /// <summary>
        /// Disposes the dialog and clears the field, so repeated calls do nothing after the first.
        /// </summary>
        private void HideShutdownSpinner()
        {
            if (_shutdownProgress != null)
            {
                _shutdownProgress.Dispose();
                _shutdownProgress = null;
            }
        }

        private void ShowShutdownSpinner()
        {
            // Ensure any already open spinner is hidden.
            HideShutdownSpinner();

            // After the hide above, a new dialog is created, set to indeterminate with the
            // SPResource.Closing message, and shown, so only one spinner exists at a time.
            _shutdownProgress = _dialogHost.NewProgressUpdater();
            _shutdownProgress.Indeterminate = true;
            _shutdownProgress.ProgressMessage = SPResource.Closing;
            _shutdownProgress.Show();
        }

        private void WhenUnhandledDispatcherExceptionIsThrown(
            object sender,
            DispatcherUnhandledExceptionEventArgs e)
        {
            _fatalError = e.Exception;
        }

        private void WhenUnhandledDomainExceptionIsThrown(
            object sender,
            UnhandledExceptionEventArgs e)
        {
            // A non-Exception object is replaced by a generic exception, so _fatalError is still
            // set and the close still counts as a fault.
            _fatalError = e.ExceptionObject as Exception ?? new Exception("An unknown error occurred.");
        }
    }
}
