using System.Windows;

namespace EvsaLix.UI.Shell
{
    /// <summary>
    /// How a window is shown when a placement is restored (the values of the Windows show
    /// commands).
    /// </summary>
    public enum ShowWindowCommand
    {
        Normal = 1,
        ShowMinimized = 2,
        ShowMaximized = 3,
        Show = 5,
    }

    /// <summary>
    /// A window's restored bounds (in device-independent units) and show state, kept in the
    /// settings so the window comes back where it was left.
    /// </summary>
    public sealed class WindowPlacement
    {
        public System.Drawing.Rectangle NormalPosition { get; set; }

        public ShowWindowCommand ShowCommand { get; set; }

        /// <summary>
        /// A minimized window is taken as normal, so it is not restored minimized.
        /// </summary>
        public static WindowPlacement FromWindow(Window window)
        {
            var bounds = window.WindowState == WindowState.Normal
                ? new Rect(window.Left, window.Top, window.ActualWidth, window.ActualHeight)
                : window.RestoreBounds;

            return new WindowPlacement
            {
                NormalPosition = new System.Drawing.Rectangle((int)bounds.Left, (int)bounds.Top, (int)bounds.Width, (int)bounds.Height),
                ShowCommand = window.WindowState == WindowState.Maximized ? ShowWindowCommand.ShowMaximized : ShowWindowCommand.Normal
            };
        }

        /// <summary>
        /// Moves the window to the normal bounds, sets its state from the show command (Show keeps
        /// the current state) and shows it if it is hidden.
        /// </summary>
        public void RestoreTo(Window window)
        {
            if (!NormalPosition.IsEmpty)
            {
                window.Left = NormalPosition.Left;
                window.Top = NormalPosition.Top;
                window.Width = NormalPosition.Width;
                window.Height = NormalPosition.Height;
            }

            switch (ShowCommand)
            {
                case ShowWindowCommand.ShowMaximized:
                    window.WindowState = WindowState.Maximized;
                    break;
                case ShowWindowCommand.ShowMinimized:
                    window.WindowState = WindowState.Minimized;
                    break;
                case ShowWindowCommand.Normal:
                    window.WindowState = WindowState.Normal;
                    break;
            }

            if (!window.IsVisible)
            {
                window.Show();
            }
        }
    }
}
