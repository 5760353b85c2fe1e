namespace EvsaLix.UI
{
    /// <summary>
    /// Defines the Icon Descriptor.
    /// </summary>
    public sealed class IconDescriptor
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="IconDescriptor"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="styleKey">The style key.</param>
        public IconDescriptor(string name, string styleKey)
        {
            // Neither value is validated; a null name or style key is stored as is.
            this.Name = name;
            this.StyleKey = styleKey;
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Gets the style key.
        /// </summary>
        public string StyleKey { get; }
    }
}
