using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Bars;

namespace EvsaLix.UI.Editors
{

    /// <summary>
    /// Helper for managing UI element focus.
    /// </summary>
    public static class EditFocusHelper
    {
        /// <summary>
        /// Gets proxy instance that allows easy access to field focus state
        /// and provides ability to focus field programmatically.
        /// </summary>
        public static IEditField CurrentEditField
        {
            get; set;
        }

        /// <summary>
        /// UnfocusEditor attached property.
        /// </summary>
        public static readonly DependencyProperty UnfocusEditorProperty = DependencyProperty.RegisterAttached(
          "UnfocusEditor",
          typeof(bool),
          typeof(EditFocusHelper),
          new PropertyMetadata(false, OnUnfocusEditorChanged));

        /// <summary>
        /// AutoFocusFirstEditor attached property.
        /// </summary>
        public static readonly DependencyProperty AutoFocusFirstEditorProperty = DependencyProperty
          .RegisterAttached(
            "AutoFocusFirstEditor",
            typeof(bool),
            typeof(EditFocusHelper),
            new PropertyMetadata(false, OnAutoFocusEditorsChanged));

        /// <summary>
        /// Gets whether the first editor is focused when the element is loaded.
        /// </summary>
        /// <param name="element">Element to get AutoFocusFirstEditor from.</param>
        public static bool GetAutoFocusFirstEditor(DependencyObject element)
        {
            return (bool)element.GetValue(AutoFocusFirstEditorProperty);
        }

        /// <summary>
        /// Gets whether clicking the element removes focus from the current editor.
        /// </summary>
        /// <param name="element">Element to get UnfocusEditor from.</param>
        public static bool GetUnfocusEditor(DependencyObject element)
        {
            return (bool)element.GetValue(UnfocusEditorProperty);
        }

        /// <summary>
        /// Sets whether the first editor is focused when the element is loaded.
        /// </summary>
        /// <param name="element">Element to set AutoFocusFirstEditor to.</param>
        public static void SetAutoFocusFirstEditor(DependencyObject element, bool value)
        {
            element.SetValue(AutoFocusFirstEditorProperty, value);
        }

        /// <summary>
        /// Sets whether clicking the element removes focus from the current editor.
        /// </summary>
        /// <param name="element">Element to set UnfocusEditor to.</param>
        public static void SetUnfocusEditor(DependencyObject element, bool value)
        {
            element.SetValue(UnfocusEditorProperty, value);
        }

        /// <summary>
        /// Moves focus to the first editor.
        /// </summary>
        private static void FocusFirstEditor(object sender, RoutedEventArgs e)
        {
            // Moving focus to the next element from the container lands on the first focusable
            // element inside it in tab order.
            if (sender is FrameworkElement element)
            {
                element.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                return;
            }

            // A FrameworkContentElement moves focus the same way.
            if (sender is FrameworkContentElement contentElement)
            {
                contentElement.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            }
        }

        /// <summary>
        /// Handles changing of AutoFocusEditors property value.
        /// </summary>
        private static void OnAutoFocusEditorsChanged(DependencyObject d,
          DependencyPropertyChangedEventArgs e)
        {
            // Loaded fires again each time the element re-enters the tree, so the first editor
            // gets focus on every load, not only the first.
            var value = (bool)e.NewValue;

            if (d is FrameworkElement element)
            {
                if (value)
                {
                    element.Loaded += FocusFirstEditor;
                }
                else
                {
                    element.Loaded -= FocusFirstEditor;
                }

                return;
            }

            if (d is FrameworkContentElement contentElement)
            {
                if (value)
                {
                    contentElement.Loaded += FocusFirstEditor;
                }
                else
                {
                    contentElement.Loaded -= FocusFirstEditor;
                }
            }
        }

        /// <summary>
        /// Handles changing of UnfocusEditor property value.
        /// </summary>
        private static void OnUnfocusEditorChanged(DependencyObject d,
          DependencyPropertyChangedEventArgs e)
        {
            var value = (bool)e.NewValue;

            // Bar items are checked first because clicking them does not go through a mouse-button
            // handler. They use ItemClick instead.
            if (d is BarItem barItem)
            {
                if (value)
                {
                    barItem.ItemClick += WhenItemIsClicked;
                }
                else
                {
                    barItem.ItemClick -= WhenItemIsClicked;
                }
                return;
            }

            if (d is FrameworkElement element)
            {
                if (value)
                {
                    // The preview, tunnelling event runs before the clicked child handles the
                    // press. Focus is dropped even when a child marks the event handled.
                    element.PreviewMouseLeftButtonDown += WhenLeftMouseButtonIsDown;
                }
                else
                {
                    element.PreviewMouseLeftButtonDown -= WhenLeftMouseButtonIsDown;
                }
                return;
            }

            if (d is FrameworkContentElement contentElement)
            {
                if (value)
                {
                    contentElement.PreviewMouseLeftButtonDown += WhenLeftMouseButtonIsDown;
                }
                else
                {
                    contentElement.PreviewMouseLeftButtonDown -= WhenLeftMouseButtonIsDown;
                }
            }
        }

        /// <summary>
        /// Handles click event on item with UnfocusEditor property set to true.
        /// </summary>
        private static void WhenItemIsClicked(object sender, ItemClickEventArgs e)
        {
            // Does nothing when no edit field has been registered in CurrentEditField.
            CurrentEditField?.LoseFocus();
        }

        /// <summary>
        /// Handles mouse left button down event on element
        /// with UnfocusEditor property set to true.
        /// </summary>
        private static void WhenLeftMouseButtonIsDown(object sender,
          System.Windows.Input.MouseButtonEventArgs mouseButtonEventArgs)
        {
            CurrentEditField?.LoseFocus();
        }
    }
}
