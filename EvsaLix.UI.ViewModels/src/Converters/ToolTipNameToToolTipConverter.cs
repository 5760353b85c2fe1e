using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Markup;
using EvsaLix.UI.Views;

namespace EvsaLix.UI.Converters
{
    /// <summary>
    /// Takes two strings, and combines them in to an appropriate tooltip
    /// for use with controls.
    /// </summary>
    /// <remarks>
    /// This ignores any other values apart from the first two.
    /// The first item is the Name (required) and the
    /// second item is the Shortcut (optional).
    /// 
    /// Only the name has to be present.
    /// </remarks>
    public class ToolTipNameToToolTipConverter : MarkupExtension, IMultiValueConverter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ToolTipNameToToolTipConverter"/> class.
        /// </summary>
        public ToolTipNameToToolTipConverter()
        {
        }

        #region MarkupExtension - Microsoft.Xaml

        /// <inheritdoc cref="MarkupExtension"/>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        #endregion

        #region IConverter<two-strings -> tooltip>

        /// <inheritdoc cref="IMultiValueConverter"/>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Null or empty input yields no tooltip; only the first two values are read, and
            // anything past them is ignored.
            if (values.IsEmpty())
            {
                return null;
            }

            // The name is required; a missing or non-string first value yields no tooltip at all.
            if (!(values.FirstOrDefault() is string name))
            {
                return null;
            }

            // Skip(1) rather than an index lets a single-element array pass with a null shortcut
            // instead of throwing.
            string shortcut = values.Skip(1).FirstOrDefault() as string;

            return ContextualToolTip.BuildToolTip(name, shortcut);
        }

        /// <inheritdoc cref="IMultiValueConverter"/>
        public object[] ConvertBack(
            object value,
            Type[] targetTypes,
            object parameter,
            CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
