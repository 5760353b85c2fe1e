/*
 * Lets code hold an IShell before the real window exists and point it at a Window later through
 * SetWrappedWindow. Members forward to the wrapped shell through an invoker for that window's
 * dispatcher. Before a window is set, actions throw InvalidOperationException, while reads return
 * a fallback such as Closed, false, null or an empty string. The wrapped shell's events are
 * re-raised from this object, and Closing is re-raised with separate arguments so subscribers here
 * can cancel the close.
 */
using System.Windows;
using System.Windows.Media;
using EvsaLix.Extensions;
using EvsaLix.UI.Views;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Threading;

namespace EvsaLix.UI.Shell
{
    public sealed class WindowWrapper : IShell, IDataContextHost, IWindowCaption, IWindowWrapper, ISuspendableView
    {
        [SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
        private DispatcherInvoker _invoker;
        private IShell _shell;

        public object DataContext
        {
            // The casts require the wrapped shell to also implement IDataContextHost and
            // IWindowCaption; otherwise they throw InvalidCastException.
            get => WrapWithDefault(window => ((IDataContextHost)window).DataContext, null);
            set => Wrap(window => ((IDataContextHost)window).DataContext = value);
        }

        public ShellState ShellState => WrapWithDefault(window => window.ShellState, ShellState.Closed);

        public string Caption => WrapWithDefault(window => ((IWindowCaption)window).Caption, string.Empty);

        public event EventHandler DataContextChanged;

        public void SetCaption(string caption) => Wrap(window => ((IWindowCaption)window).SetCaption(caption));

        public event EventHandler BroughtToFront;

        public ImageSource Icon { get => WrapWithDefault(window => window.Icon, null); set => Wrap(window => window.Icon = value); }
        public string Title => WrapWithDefault(window => window.Title, string.Empty);

        public void AddAccelerator(Accelerator accelerator) => Wrap(window => window.AddAccelerator(accelerator));

        public void AddAttachment(IWindowAttachment attachment) => Wrap(window => window.AddAttachment(attachment));

        public void AddDropHandler(IDropHandler dropHandler) => Wrap(window => window.AddDropHandler(dropHandler));

        public void Close() => Wrap(window => window.Close());

        public event AsyncCancelEventHandler Closing;

        public event EventHandler Closed;

        public bool IsClosing => WrapWithDefault(window => window.IsClosing, false);

        public bool IsMinimized => WrapWithDefault(window => window.IsMinimized, false);

        public bool IsMaximized => WrapWithDefault(window => window.IsMaximized, false);

        public void Maximize() => Wrap(window => window.Maximize());

        public void Minimize() => Wrap(window => window.Minimize());

        public event EventHandler MinimizedStateChanged;

        public event EventHandler ReadyForInput;

        public void Show() => Wrap(window => window.Show());
        public void SetTitle(string title) => Wrap(window => window.SetTitle(title));

        public void BringToFront() => Wrap(window => window.BringToFront());

        public event EventHandler ReadyForLoad;

        /// <summary>
        /// Layout suspension is optional: if the wrapped shell is not an ISuspendableView, these
        /// calls do nothing.
        /// </summary>
        public void SuspendLayout() => Wrap(w => (w as ISuspendableView)?.SuspendLayout());

        public void ResumeLayout() => Wrap(w => (w as ISuspendableView)?.ResumeLayout());

        /// <summary>
        /// Returns null before a window is set, or when the window is not an IShell.
        /// </summary>
        public Window GetWrappedWindow() => _shell as Window;

        public void SetWrappedWindow(Window window)
        {
            // A window that does not implement IShell leaves _shell null, so later calls still
            // throw or return fallbacks.
            _shell = window as IShell;
            var dispatcher = (window as IDispatcherProtected)?.Dispatcher;

            _invoker = dispatcher != null ? new DispatcherInvoker(dispatcher) : UserInterfaceTask.OnMain;

            if (_shell != null)
            {
                // Raises the ready events straight away when the window has already passed that
                // stage, so subscribers added before wrapping still receive them. Example: a
                // window already at ReadyForInput fires ReadyForLoad and then ReadyForInput.
                if (_shell.ShellState == ShellState.ReadyForLoad || _shell.ShellState == ShellState.ReadyForInput)
                {
                    ReadyForLoad?.Invoke(_shell, EventArgs.Empty);
                }

                if (_shell.ShellState == ShellState.ReadyForInput)
                {
                    ReadyForInput?.Invoke(_shell, EventArgs.Empty);
                }
                // These forwarders pass the original sender, not this wrapper. Calling
                // SetWrappedWindow again adds forwarders on the new window without removing the
                // old ones.
                _shell.ReadyForLoad += (sender, args) => ReadyForLoad?.Invoke(sender, args);
                _shell.ReadyForInput += (sender, args) => ReadyForInput?.Invoke(sender, args);
                _shell.Closed += (sender, args) => Closed?.Invoke(sender, args);
                _shell.Closing += async (sender, args) =>
                {
                    // A close that is already cancelled is not passed on.
                    if (args.Cancel)
                    {
                        return;
                    }

                    //we need to spool our own args because we do not want this close event
                    //to propagate
                    await args.HandleAsync(async () =>
                    {
                        // Fresh args keep this wrapper's subscribers away from the window's own
                        // args. Only a cancel is copied back, so a handler here can veto the close
                        // but cannot re-enable it.
                        var interceptingArgs = new AsyncCancelEventArgs();
                        // The sender here is this wrapper, unlike the other forwarded events.
                        Closing?.Invoke(this, interceptingArgs);
                        await interceptingArgs.WaitForHandlers()
                            .ConfigureAwait(false);

                        if (interceptingArgs.Cancel)
                        {
                            args.Cancel = true;
                        }
                    })
                    .ConfigureAwait(false);
                };
                _shell.MinimizedStateChanged += (sender, args) => MinimizedStateChanged?.Invoke(sender, args);
                ((IDataContextHost) _shell).DataContextChanged += (sender, args) => DataContextChanged?.Invoke(sender, args);
                _shell.BroughtToFront += (sender, args) => BroughtToFront?.Invoke(sender, args);
            }
        }

        private void ThrowIfNoWrappedWindow()
        {
            if (_shell == null)
            {
                throw new InvalidOperationException("This wrapper has not been assigned a window yet");
            }
        }

        private void Wrap(Action<IShell> action)
        {
            // Checking first makes actions fail before a window is set, whereas WrapWithDefault
            // returns its fallback instead.
            ThrowIfNoWrappedWindow();

            _invoker.Invoke(() =>
            {
                action(_shell);
            });
        }

        private T WrapWithDefault<T>(Func<IShell, T> action, T defaultValue)
        {
            if (_shell == null)
            {
                return defaultValue;
            }

            // The read runs through the invoker, and its result is returned to the caller.
            return _invoker.Invoke(() => action(_shell));
        }
    }
}
