namespace EvsaLix.UI.Editors
{
    /// <summary>
    /// The styles a check box or radio button can be.
    /// </summary>
    public enum ToggleStyle
    {
        /// <summary>
        /// Check, switch and radio styles; the switch variants mirror the button colour variants.
        /// </summary>
        Check,
        Switch,
        SwitchLight,
        SwitchDark,
        SwitchAccent,
        Radio,
        RadioFlat,
        Flat,
        FlatCircle,
        FlatCirclePrimary
    }
}
