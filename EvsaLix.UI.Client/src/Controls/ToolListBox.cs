/*
 * Presents items through a ListBox named PART_ListBox in its template. ItemContainerStyle is
 * coerced so that the resource style "MaterialDesignToolToggleListBoxItem" is combined with any
 * style the caller sets. Items declared inline, without ItemsSource, are handed to the inner
 * ListBox once the template is applied. ToolListBoxStyle and SelectionMode have no change
 * callbacks here, so any effect they have comes from the template.
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace EvsaLix.UI.Controls
{
    public class ToolListBox : ItemsControl
    {
        #region Dependency Properties

        public static readonly DependencyProperty ToolListBoxStyleProperty =
            DependencyProperty.Register(
                nameof(ToolListBoxStyle),
                typeof(ToolListBoxStyle),
                typeof(ToolListBox),
                new PropertyMetadata(ToolListBoxStyle.Flat));

        public static readonly DependencyProperty SelectionModeProperty =
            DependencyProperty.Register(
                nameof(SelectionMode),
                typeof(SelectionMode),
                typeof(ToolListBox),
                new PropertyMetadata(SelectionMode.Single));
        #endregion Dependency Properties
        #region CCTOR
        static ToolListBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ToolListBox),
                new FrameworkPropertyMetadata(typeof(ToolListBox)));
            // Only a coerce callback is added; a null change callback leaves change handling as
            // the base metadata defines it.
            ItemContainerStyleProperty.OverrideMetadata(typeof(ToolListBox),
                new FrameworkPropertyMetadata(
                    (PropertyChangedCallback?)null,
                    OnCoerceItemContainerStyle));
        }

        /// <summary>
        /// When the element is not a FrameworkElement or the resource cannot be found, the set
        /// value passes through unchanged.
        /// </summary>
        private static object? OnCoerceItemContainerStyle(DependencyObject d, object? basevalue)
        {
            var toolListBox = d as FrameworkElement;
            if (toolListBox == null)
            {
                return basevalue;
            }

            // TryFindResource returns null when the key is missing, so the null check below covers
            // that and a resource that is not a Style.
            var toolListBoxItemStyle =
                toolListBox.TryFindResource("MaterialDesignToolToggleListBoxItem") as Style;
            if (toolListBoxItemStyle == null)
            {
                return basevalue;
            }

            var newStyle = basevalue as Style;
            // With no caller style, the result is the resource style itself. With a caller style,
            // the result is whatever Merge returns when given the resource style and the caller's
            // style.
            return newStyle == null
                ? toolListBoxItemStyle
                : toolListBoxItemStyle.Merge(newStyle);
        }

        #endregion CCTOR
        #region Properties
        public ToolListBoxStyle ToolListBoxStyle
        {
            get => (ToolListBoxStyle)GetValue(ToolListBoxStyleProperty);
            set => SetValue(ToolListBoxStyleProperty, value);
        }
        public SelectionMode SelectionMode
        {
            get => (SelectionMode)GetValue(SelectionModeProperty);
            set => SetValue(SelectionModeProperty, value);
        }
        #endregion Properties
        #region IsPropertyWorking
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Runs only for inline items: HasItems is true and ItemsSource is null. Items coming
            // from ItemsSource are left alone here.
            if ((Template.FindName("PART_ListBox", this) is ListBox listBox)
                && HasItems && ItemsSource == null)
            {
                var itemsCopy = Items as IEnumerable;
                foreach (var item in itemsCopy)
                {
                    // An element can have only one logical parent, so it is detached from this
                    // control before the ListBox adopts it. It still remains in this control's
                    // Items collection.
                    RemoveLogicalChild(item);
                    listBox.Items.Add(item);
                }
            }
        }

        #endregion
           
        #region Other overrides

        /// <summary>
        /// Containers are ListBoxItems, which matches the item style that the coercion above
        /// resolves.
        /// </summary>
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new ListBoxItem();
        }
        #endregion
    }
}
