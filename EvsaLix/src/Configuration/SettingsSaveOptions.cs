namespace EvsaLix.Configuration {
    /// <summary>
    ///     This class encapsulates all of the options used when saving <see cref="ISetting" />s;
    /// </summary>
    public class SettingsSaveOptions {
        /// <summary>
        ///     Gets or sets the change handler.
        /// </summary>
        /// <value>The change handler.</value>
        public ProgressChangeHandlerDelegate ProgressChangeHandler { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether overwrite when saving existing settings.
        /// </summary>
        public bool Overwrite { get; set; }

        /// <summary>
        ///     Makes a shallow copy of the instance.
        /// </summary>
        /// <returns>The clone of the instance.</returns>
        public SettingsSaveOptions Clone()
        {
            // A shallow copy: the clone shares the ProgressChangeHandler delegate and copies
            // Overwrite by value.
            return (SettingsSaveOptions)this.MemberwiseClone();
        }
    }
}
