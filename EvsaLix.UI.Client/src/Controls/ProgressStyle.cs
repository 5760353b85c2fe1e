namespace EvsaLix.UI.Controls
{
    /// <summary>
    /// The styles a progress bar can be displayed as.
    /// </summary>
    public enum ProgressStyle
    {
        /// <summary>
        /// Linear progress bar.
        /// </summary>
        Linear,

        /// <summary>
        /// Circular progress bar.
        /// </summary>
        Circular
    }
}
