/*
 * Reports whether an item's generated container is the final one in its ItemsControl. The control
 * is the first bound value and the item is the second. It is one-way and can be used directly as a
 * markup extension.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;

namespace EvsaLix.UI.Converters
{
    /// <summary>
    /// Converter which indicates a particular container instance represents the last container in an ItemsControls collection
    /// </summary>
    public class LastItemConverter : MarkupExtension, IMultiValueConverter
    {
        #region Instance methods and functions

        /// <summary />
        public LastItemConverter()
        {
        }

        /// <inheritdoc />
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            ItemsControl itemsControl = values[0] as ItemsControl;
            Object containerItem = values[1];

            // No container results when the first value is not an ItemsControl or when the item's
            // container has not been generated yet.
            DependencyObject container = itemsControl?.ItemContainerGenerator.ContainerFromItem(containerItem);

            if (container == null)
            {
                // DoNothing leaves the target's current value in place rather than reporting
                // false.
                return Binding.DoNothing;
            }

            int containersCount = itemsControl.ItemContainerGenerator.Items.Count;

            int currentPosition = itemsControl.ItemContainerGenerator.IndexFromContainer(container);

            // With 4 items, only the container at index 3 yields true.
            return currentPosition == containersCount - 1;
        }

        /// <inheritdoc />
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        /// <summary />
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        #endregion
    }
}
