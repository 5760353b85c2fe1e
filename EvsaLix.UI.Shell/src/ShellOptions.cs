using System.Windows;

namespace EvsaLix.UI.Shell
{
    /// <summary>
    /// Window sizing options; null sizes leave the window unconstrained.
    /// </summary>
    public class ShellOptions
    {
        /// <summary>
        /// Gets or sets the min size allowed for the shell window. Size is in logical units (as
        /// per WPF.) Unset by default.
        /// </summary>
        public Size? MinWindowSize { get; set; }

        /// <summary>
        /// Gets or sets the max size allowed for the shell window. Size is in logical units (as
        /// per WPF. Unset by default.
        /// </summary>
        public Size? MaxWindowSize { get; set; }

        /// <summary>
        /// Set to true to automatically size the window to fit its client.
        /// </summary>
        public bool AutoSize { get; set; }
    }
}
