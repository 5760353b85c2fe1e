using System;
using System.Windows;
using System.Windows.Controls;

namespace EvsaLix.UI {
    public static class StyleExtensions {
        /// <summary>
        /// Merges the second style into the first style and returns a new style with the setters of the second style.
        /// </summary>
        /// <param name="style1">The style.</param>
        /// <param name="style2">The style to add to the first style.</param>
        /// <returns>
        /// Returns a new style with the setters of the provided styles.
        /// </returns>
        /// <exception cref="ArgumentNullException">Thrown if any of the arguments is <see langword="null"/>.</exception>
        public static Style Merge(this Style style1, Style style2) {
            if(style1 == null) {
                throw new ArgumentNullException(nameof(style1));
            }

            if(style2 == null) {
                throw new ArgumentNullException(nameof(style2));
            }

            // The result is a new style based on style1, so style1 itself is not modified and its
            // setters are inherited through BasedOn.
            var dummyStyle = new Style(style1.TargetType, style1);

            MergeStyles(dummyStyle, style2);

            return dummyStyle;
        }

        private static void MergeStyles(Style style1, Style style2) {
            // The target type is narrowed only when style2 targets the same or a derived type.
            // Otherwise style1's target type is kept.
            if(style1.TargetType.IsAssignableFrom(style2.TargetType)) {
                style1.TargetType = style2.TargetType;
            }

            // Style2's BasedOn chain is merged first, so its setters are added before style2's
            // own.
            if(style2.BasedOn != null) {
                MergeStyles(style1, style2.BasedOn);
            }

            foreach(var setter in style2.Setters) {
                style1.Setters.Add(setter);
            }

            foreach(var trigger in style2.Triggers) {
                style1.Triggers.Add(trigger);
            }

            // A shared resource key takes style2's value.
            foreach(var key in style2.Resources.Keys) {
                style1.Resources[key] = style2.Resources[key];
            }
        }
    }
}
