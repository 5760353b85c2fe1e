/*
 * Builds a window's title from a title part and a caption part and writes it through a dispatcher
 * invoker bound to the window's dispatcher. Each setter stores its part and rebuilds the full
 * text, so the two can be set in either order.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using EvsaLix.Extensions;

namespace EvsaLix.UI.Shell
{
    public sealed class WindowTitle
    {
        /// <summary>
        /// Longer titles are cut to exactly this many characters, with no ellipsis added.
        /// </summary>
        private const int MAX_WINDOW_TITLE_LENGTH = 120;
        [SuppressMessage("Microsoft.Design", "CA2213:DisposableFieldsShouldBeDisposed", Justification = "NA")]
        private readonly Window _window;
        private readonly DispatcherInvoker _invoker;
        private string _title;


        /// <summary>
        /// The window must not be null, since its Dispatcher is read immediately.
        /// </summary>
        public WindowTitle(Window window)
        {
            this._invoker = new DispatcherInvoker(window.Dispatcher);
            this._window = window;
        }

        public string Caption { get; private set; }

        public void SetCaption(string caption)
        {
            Caption = caption;
            UpdateTitle();
        }

        public void SetTitle(string title)
        {
            _title = title;
            UpdateTitle();
        }

        private void UpdateTitle()
        {
            this._invoker.Invoke(() =>
            {
                // Example: title "Report" and caption "Draft" give "Report - Draft". If only one
                // part is set it is used alone, and if neither is set the title becomes empty.
                // Trimming happens after joining, so a long title can push the caption out
                // entirely.
                if (_title != null && Caption != null)
                {
                    _window.Title = TrimLength($"{_title} - {Caption}");
                }
                else if (_title != null)
                {
                    _window.Title = TrimLength(_title);
                }
                else if (Caption != null)
                {
                    _window.Title = TrimLength(Caption);
                }
                else
                {
                    _window.Title = string.Empty;
                }
            });
        }

        private static string TrimLength(string title)
        {
            if (title.Length > MAX_WINDOW_TITLE_LENGTH)
            {
                return title.Substring(0, MAX_WINDOW_TITLE_LENGTH);
            }

            // Title has valid length (borderline cases handled above)
            return title;
        }
    }
}
