namespace EvsaLix.Composition
{
    /// <summary>
    /// The sequences of the framework's own background runners: lower sequences start first and stop
    /// last.
    /// </summary>
    public static class BackgroundRunnerSequences
    {
        /// <summary>
        /// Process-wide services such as crash handling.
        /// </summary>
        public static readonly Sequence Process = new Sequence(0);

        /// <summary>
        /// The application host, such as the WPF application.
        /// </summary>
        public static readonly Sequence Host = new Sequence(1000);

        /// <summary>
        /// The shell content loaded into a running host.
        /// </summary>
        public static readonly Sequence Shell = new Sequence(2000);
    }
}
