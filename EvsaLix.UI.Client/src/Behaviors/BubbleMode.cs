namespace EvsaLix.UI.Behaviors
{
    /// <summary>
    /// Indicates the supported modes for a beam intensity bubble.
    /// </summary>
    public enum BubbleMode
    {
        /// <summary>
        /// Off comes first, so it is the value 0 and the default.
        /// </summary>
        Off,
        Top,
        Bottom,
        Left,
        Right
    }
}
