/*
 * Turns a ContextualToolTip into a DevExpress SuperTip by wrapping it in a CustomSuperTip whose
 * Tag holds the tooltip. Results are cached in a static dictionary, so each tooltip instance maps
 * to one SuperTip, shared by all bindings and converter instances.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Xpf.Core;
using EvsaLix.UI.Shell.BarItems;
using EvsaLix.UI.Views;

namespace EvsaLix.UI.Shell.Converters
{
    public class ToolTipToSuperTipConverter : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// Keyed by tooltip instance, and the cache is static. Entries are added here and never
        /// removed by this class.
        /// </summary>
        private static readonly Dictionary<ContextualToolTip, SuperTip> SuperTips = new Dictionary<ContextualToolTip, SuperTip>();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null and non-ContextualToolTip values give null, which leaves the target without a
            // SuperTip.
            if (!(value is ContextualToolTip toolTip))
            {
                return null;
            }

            // A repeat conversion returns the cached object, so the same tooltip always yields the
            // identical SuperTip.
            if (SuperTips.ContainsKey(toolTip))
            {
                return SuperTips[toolTip];
            }

            var superTip = new CustomSuperTip { Tag = toolTip };
            SuperTips.Add(toolTip, superTip);
            return superTip;
        }

        /// <summary>
        /// Binding.DoNothing makes WPF leave the source unchanged instead of raising an error.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
