/*
 * Contracts for a window that can show, close and follow host start progress, and for wrapping a
 * Window.
 */
using System.Windows;

namespace EvsaLix.Composition
{
    public interface ISplashWindow
    {
        void Close();

        void Show();

        void UseHostProgress(IHostStartProgress hostStartProgress);
    }

    public interface ISplashWindowWrapper
    {
        void SetWrappedWindow(Window window);
    }
}
