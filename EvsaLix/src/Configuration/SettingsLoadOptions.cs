namespace EvsaLix.Configuration {
    /// <summary>
    ///     This class encapsulates all of the options used when loading <see cref="ISetting" />s;
    /// </summary>
    public class SettingsLoadOptions {
        /// <summary>
        ///     Gets or sets the change handler.
        /// </summary>
        /// <value>The change handler.</value>
        public ProgressChangeHandlerDelegate ProgressChangeHandler { get; set; }

        /// <summary>
        ///     Makes a shallow copy of the instance.
        /// </summary>
        /// <returns>The clone of the instance.</returns>
        public SettingsLoadOptions Clone()
        {
            // A shallow copy: the clone shares the same ProgressChangeHandler delegate.
            return (SettingsLoadOptions)this.MemberwiseClone();
        }
    }
}
