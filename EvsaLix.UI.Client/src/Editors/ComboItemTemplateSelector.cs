/*
 * Picks a template for each item depending on whether its container lies in the drop-down list or
 * in the closed selection box of a ComboBox, by walking up the visual tree. A template set
 * explicitly for that place wins; otherwise the selector looks up a resource keyed by the item's
 * type, then one keyed by IOptionDescriptor.
 */
namespace EvsaLix.UI.Editors {
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;

    internal class ComboItemTemplateSelector : DataTemplateSelector {
        public override DataTemplate SelectTemplate(object item, DependencyObject container) {
            var parent = container;

            // The walk starts at the container itself and stops at the first ComboBoxItem or
            // ComboBox; reaching a ComboBox or the top of the tree means the selection box.
            while (parent != null && (!(parent is ComboBoxItem) && !(parent is ComboBox))) {
                parent = VisualTreeHelper.GetParent(parent);
            }

            var isDropList = parent is ComboBoxItem;

            var template = isDropList ? ItemTemplate : SelectedItemTemplate;

            if (template != null) {
                return template;
            }

            // Resource lookup needs a FrameworkElement to search from and a type to key on, so
            // without either the default template choice is left to WPF.
            if (item == null || !(container is FrameworkElement element)) {
                return null;
            }

            template = element.TryFindResource(new DataTemplateKey(item.GetType())) as DataTemplate;

            if (template == null && item is IOptionDescriptor) {
                template = element.TryFindResource(new DataTemplateKey(typeof(IOptionDescriptor))) as DataTemplate;
            }

            return template;
        }

        public DataTemplate ItemTemplate {
            get;
            set;
        }

        public DataTemplate SelectedItemTemplate {
            get;
            set;
        }
    }
}
