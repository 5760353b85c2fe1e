/*
 * Holds one shared, read-only IconDescriptor for each toggle-state icon (check boxes, radio
 * buttons and stars). Each is built once from an icon name and a style key, which is that name
 * plus "IconStyle".
 */
using System.Windows;

namespace EvsaLix.UI.Icons
{
    public static class ToggleIcons
    {
        /// <summary>
        /// Both strings go unchanged to IconDescriptor. New fields follow the same
        /// name-plus-IconStyle pairing.
        /// </summary>
        public static readonly IconDescriptor CheckBox
            = new IconDescriptor("CheckBox", "CheckBoxIconStyle");

        public static readonly IconDescriptor CheckBoxOutlineBlank
            = new IconDescriptor("CheckBoxOutlineBlank", "CheckBoxOutlineBlankIconStyle");

        public static readonly IconDescriptor IndeterminateCheckBox
            = new IconDescriptor("IndeterminateCheckBox", "IndeterminateCheckBoxIconStyle");

        public static readonly IconDescriptor RadioButtonChecked
            = new IconDescriptor("RadioButtonChecked", "RadioButtonCheckedIconStyle");

        public static readonly IconDescriptor RadioButtonUnchecked
            = new IconDescriptor("RadioButtonUnchecked", "RadioButtonUncheckedIconStyle");

        public static readonly IconDescriptor Star
            = new IconDescriptor("Star", "StarIconStyle");

        public static readonly IconDescriptor StarBorder
            = new IconDescriptor("StarBorder", "StarBorderIconStyle");

        /// <summary>
        /// Star, StarBorder and StarHalf together cover filled, outlined and half-filled states.
        /// </summary>
        public static readonly IconDescriptor StarHalf
            = new IconDescriptor("StarHalf", "StarHalfIconStyle");
    }

}
