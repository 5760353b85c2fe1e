/*
 * Forwards Close, Show and UseHostProgress to a wrapped splash window and runs each on that
 * window's dispatcher. SetWrappedWindow must be called first; until then the invoker is null and
 * every call does nothing.
 */
using EvsaLix.Composition;
using EvsaLix.Extensions;
using EvsaLix.UI.Views;
using System.Windows;

namespace EvsaLix.UI.Shell
{
    /// <summary>
    /// Allows the Bootstrapper to control a splash screen window without requiring the developer to program
    /// to a Bootstrapper-specified splash screen window interface.
    /// </summary>
    public sealed class SplashWindowWrapper : ISplashWindow, ISplashWindowWrapper
    {
        private DispatcherInvoker _invoker;
        private ISplashWindow _window;

        public void Close()
        {
            Wrap(window => window.Close());
        }

        public void Show()
        {
            Wrap(window => window.Show());
        }

        public void UseHostProgress(IHostStartProgress hostStartProgress)
        {
            Wrap(window => window.UseHostProgress(hostStartProgress));
        }

        public void SetWrappedWindow(Window window)
        {
            // A Window that does not implement ISplashWindow leaves _window null.
            _window = window as ISplashWindow;
            var dispatcher = (window as IDispatcherProtected)?.Dispatcher;
            // Without a dispatcher from IDispatcherProtected, this overload uses
            // UserInterfaceTask.OnMain, while the ISplashWindow overload creates a parameterless
            // DispatcherInvoker.
            _invoker = dispatcher != null ? new DispatcherInvoker(dispatcher) : UserInterfaceTask.OnMain;
        }

        public void SetWrappedWindow(ISplashWindow window)
        {
            _window = window;
            var dispatcher = (window as IDispatcherProtected)?.Dispatcher;
            _invoker = dispatcher != null ? new DispatcherInvoker(dispatcher) : new DispatcherInvoker();
        }

        private void Wrap(System.Action<ISplashWindow> action)
        {
            // _window is read when the action runs, not when it is queued, so a later
            // SetWrappedWindow affects work that is still pending.
            _invoker?.Invoke(() => action(_window));
        }
    }
}
