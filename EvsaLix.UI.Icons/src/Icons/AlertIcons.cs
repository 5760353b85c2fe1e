/*
 * Holds five alert descriptors, built like ActionIcons as a name plus that name with "IconStyle"
 * appended; none of these names repeats an ActionIcons field.
 */
namespace EvsaLix.UI.Icons
{
    /// <summary>Alert icons.</summary>
    public static class AlertIcons
    {
        public static readonly IconDescriptor AddAlert =
            new IconDescriptor("AddAlert", "AddAlertIconStyle");

        public static readonly IconDescriptor Error =
            new IconDescriptor("Error", "ErrorIconStyle");

        public static readonly IconDescriptor ErrorOutline =
            new IconDescriptor("ErrorOutline", "ErrorOutlineIconStyle");

        public static readonly IconDescriptor Warning =
            new IconDescriptor("Warning", "WarningIconStyle");

        /// <summary>
        /// WarningHollow is a separate key from Warning, and its full name appears in both
        /// literals.
        /// </summary>
        public static readonly IconDescriptor WarningHollow =
            new IconDescriptor("WarningHollow", "WarningHollowIconStyle");
    }
}
