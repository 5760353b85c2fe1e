namespace EvsaLix.Diagnostics
{
    using System;

    /// <summary>
    /// Contains arguments for <see cref="DiagnosticsSession.AppLogLevelChanged"/>.
    /// </summary>
    public class AppLogLevelEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AppLogLevelEventArgs"/> class.
        /// </summary>
        /// <param name="logLevel">The new <see cref="AppLogLevel"/>.</param>
        public AppLogLevelEventArgs(AppLogLevel logLevel)
        {
            // Only the new level is carried, so handlers that need the previous level must track
            // it themselves.
            this.LogLevel = logLevel;
        }

        /// <summary>
        /// Gets the new <see cref="AppLogLevel"/>.
        /// </summary>
        public AppLogLevel LogLevel { get; }
    }
}
