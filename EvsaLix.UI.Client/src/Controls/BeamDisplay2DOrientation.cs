namespace EvsaLix.UI.Controls
{
    /// <summary>
    /// Represents the orientation used to render the peak XY values in a 2D beam display.
    /// </summary>
    public enum BeamDisplay2DOrientation
    {
        /// <summary>
        /// Vertical comes first, so it is the value 0 and the default.
        /// </summary>
        Vertical,
        Horizontal
    }
}
