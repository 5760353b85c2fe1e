namespace EvsaLix.UI.Editors
{
    /// <summary>
    /// The visual styles a text field can be shown in; Standard comes first, so it is the enum's
    /// default value.
    /// </summary>
    public enum TextFieldStyle
    {
        /// <summary>
        /// Standard style is the default.
        /// </summary>
        Standard,

        /// <summary>
        /// Filled style, also known as solid.
        /// </summary>
        Filled,

        /// <summary>
        /// Outlined style.
        /// </summary>
        Outlined,
    }
}
