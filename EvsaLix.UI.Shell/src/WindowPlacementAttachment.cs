/*
 * Restores a shell window's saved size and position the first time the shell reports it is ready
 * for input. Afterwards it saves them again whenever the window is resized, moved or starts
 * closing. Placement is stored in app settings under the window's Name followed by
 * "WindowPosition", so windows sharing a Name share one entry. With no saved entry, the window is
 * centred in the work area at the configured minimum size, or at its current size when no minimum
 * is configured. AttachToWindow must receive an IShell that is a Window or wraps one; otherwise
 * nothing is restored or saved.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Reactive;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Threading;
using EvsaLix.Configuration;
using EvsaLix.Diagnostics;
using EvsaLix.Extensions;
using EvsaLix.UI.Configuration;
using EvsaLix.UI.Views;

namespace EvsaLix.UI.Shell
{
    public sealed class WindowPlacementAttachment :  DisposableBase, IWindowAttachment
    {
        [SuppressMessage("Microsoft.Design", "CA2213:DisposableFieldsShouldBeDisposed", Justification = "We do not create this, we will leave the responsibility of disposing it to the creator.")]
        private readonly IAppSettings _appSettings;
        private readonly IAppLogger _logger;
        private readonly ShellOptions _shellOptions;
        /// <summary>
        /// Set by AttachToWindow and read by FindRealWindow.
        /// </summary>
        private IShell _shell;

        public WindowPlacementAttachment(ShellOptions shellOptions, IAppSettings appSettings, IAppLogger logger)
        {
            _shellOptions = shellOptions ?? throw new ArgumentNullException(nameof(shellOptions));
            _appSettings = appSettings ?? throw new ArgumentNullException(nameof(appSettings));
            _logger = logger;
        }

        public void AttachToWindow(IShell shell)
        {
            _shell = shell;
            // Take(1) limits restoration to the first ready-for-input signal, so later signals
            // neither reset the window nor add a second save subscription.
            _shell
                .ObserveReadyForInput()
                .Take(1)
                .ObserveOnUIScheduler()
                .Subscribe((ready) =>
                {
                    // Null means the shell neither is nor wraps a Window, and both restoring and
                    // saving are then skipped.
                    var realWindow = this.FindRealWindow();
                    if (realWindow == null)
                    {
                        return;
                    }

                    if (!_appSettings.TryGetValue(SettingPath.Root, $"{realWindow.Name}WindowPosition", out WindowPlacement position))
                    {
                        // MinWindowSize is nullable; without it, the window's current actual width
                        // and height are used.
                        var width = _shellOptions.MinWindowSize?.Width ?? realWindow.ActualWidth;
                        var height = _shellOptions.MinWindowSize?.Height ?? realWindow.ActualHeight;

                        //default to center of screen with min size
                        var left = (SystemParameters.WorkArea.Width - width) / 2.0 + SystemParameters.WorkArea.Left;
                        // Example: for an 800x600 size in a 1920x1040 work area at 0,0, left is
                        // (1920-800)/2 = 560 and top is (1040-600)/2 = 220.
                        var top = (SystemParameters.WorkArea.Height - height) / 2.0 + SystemParameters.WorkArea.Top;
                        // Values are truncated to int for the Rectangle, so a centre such as 560.5
                        // becomes 560.
                        position = new WindowPlacement
                        {
                            NormalPosition = new System.Drawing.Rectangle((int)left, (int)top, (int)width, (int)height),
                            ShowCommand = ShowWindowCommand.Normal
                        };
                    }

                    // AutoSize takes precedence: the window sizes to its content, can only be
                    // minimized, and the min and max sizes are not applied.
                    void ApplyProperties()
                    {
                        if (_shellOptions.AutoSize)
                        {
                            realWindow.SizeToContent = SizeToContent.WidthAndHeight;
                            realWindow.ResizeMode = ResizeMode.CanMinimize;
                            return;
                        }

                        if (_shellOptions.MinWindowSize != null)
                        {
                            realWindow.MinWidth = _shellOptions.MinWindowSize.Value.Width;
                            realWindow.MinHeight = _shellOptions.MinWindowSize.Value.Height;
                        }

                        if (_shellOptions.MaxWindowSize != null)
                        {
                            realWindow.MaxHeight = _shellOptions.MaxWindowSize.Value.Height;
                            realWindow.MaxWidth = _shellOptions.MaxWindowSize.Value.Width;
                        }

                        // Reached only when AutoSize is off, after any min and max limits have
                        // been set.
                        realWindow.ResizeMode = ResizeMode.CanResizeWithGrip;
                    }

                    // Properties are set before RestoreTo, so the limits and resize mode are
                    // already in place when the saved placement is applied.
                    void ApplyPlacement()
                    {
                        ApplyProperties();
                        position.RestoreTo(realWindow);
                    }

                    _logger.Debug("Restoring window position");
                    // Runs synchronously through the window's Dispatcher, because WPF window
                    // properties may only be changed on the owning thread.
                    realWindow.Dispatcher.Invoke((Action)ApplyPlacement);

                    // Size and location changes are each throttled for two seconds, so a drag
                    // leads to one save after it settles. Closing is not throttled, so the last
                    // placement is saved immediately. All three are reduced to Unit, merged into
                    // one trigger, and the subscription is disposed with this object.
                    Observable.Merge(
                        Observable
                        .FromEventPattern<SizeChangedEventHandler, SizeChangedEventArgs>(
                            h => realWindow.SizeChanged += h, h => realWindow.SizeChanged -= h)
                            .Throttle(TimeSpan.FromSeconds(2), Rx.Schedulers.Throttler)
                            .Select(_ => Unit.Default),
                        Observable.Merge<Unit>(Observable
                            .FromEventPattern<EventHandler, EventArgs>(
                            h => realWindow.LocationChanged += h, h => realWindow.LocationChanged -= h)
                            .Select(_ => Unit.Default)
                            .Throttle(TimeSpan.FromSeconds(2), Rx.Schedulers.Throttler)),
                        Observable
                            .FromEventPattern<CancelEventHandler, CancelEventArgs>(
                                h => realWindow.Closing += h, h => realWindow.Closing -= h)
                        .Select(_ => Unit.Default))
                        .ObserveOnTaskScheduler()
                        .Subscribe(
                            (d) =>
                            {
                                // Saves are observed on the task scheduler, so a signal can arrive
                                // after disposal or while the dispatcher is shutting down; both
                                // cases skip the save.
                                if (IsDisposed)
                                {
                                    return;
                                }

                                if (realWindow.Dispatcher.HasShutdownStarted)
                                {
                                    return;
                                }

                                try
                                {
                                    // Blocks the task-scheduler thread while the placement is read
                                    // and stored on the window's own thread; any exception is
                                    // swallowed.
                                    realWindow.Dispatcher.Invoke((Action)(() => this.SavePlacement(realWindow)));
                                }
                                catch
                                {
                                    //this could happen if we cancel closing the window
                                }
                            })
                        .DisposeWith(this);
                });
        }

        /// <summary>
        /// A wrapper is not itself a Window, so its wrapped window is preferred; otherwise the
        /// shell is cast directly, which gives null for any other IShell.
        /// </summary>
        private Window FindRealWindow()
        {
            if (_shell is IWindowWrapper wrapper)
            {
                return wrapper.GetWrappedWindow();
            }

            return _shell as Window;
        }


        /// <summary>
        /// Uses the same key as the restore lookup, so a window's placement only carries over if
        /// its Name stays the same.
        /// </summary>
        private void SavePlacement(Window window) => _appSettings.SetValue(SettingPath.Root, $"{window.Name}WindowPosition", WindowPlacement.FromWindow(window));
    }
}
