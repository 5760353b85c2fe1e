namespace EvsaLix.UI.Controls
{
    /// <summary>
    /// The styles a tool list box can be displayed as.
    /// </summary>
    public enum ToolListBoxStyle
    {
        /// <summary>
        /// No shadow.
        /// </summary>
        Flat,

        /// <summary>
        /// With shadow.
        /// </summary>
        Raised
    }
}
