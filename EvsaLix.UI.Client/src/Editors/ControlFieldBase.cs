namespace EvsaLix.UI.Editors {
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>Provides the base interface for an edit field.  The default field is TextField.  See discussion there.</summary>
    /// <remarks>
    ///     <para>
    ///         An edit field is a control intended to be used in a property grid, or a bar edit item.  The idea is that
    ///         you can put the name and value of something, and the control knows how to display it when not editing, and
    ///         to update it when asked.
    ///     </para>
    /// </remarks>
    [TemplatePart(Name = "PART_Editor")]
    public abstract class ControlFieldBase : Control, IEditField {
        public static readonly DependencyProperty IsInBarEditItemProperty =
            DependencyProperty.Register("IsInBarEditItem", typeof(bool), typeof(ControlFieldBase), new PropertyMetadata(false));

        private FrameworkElement _editor;

        public bool IsInBarEditItem {
            get {
                return (bool)GetValue(IsInBarEditItemProperty);
            }

            set {
                SetValue(IsInBarEditItemProperty, value);
            }
        }

        public abstract void SyncToSource();

        public abstract void SyncToTarget();

        /// <summary>
        /// Does nothing unless keyboard focus is inside the field. The focus request goes through
        /// the editor part when the template has one.
        /// </summary>
        public void LoseFocus() {
            if (IsKeyboardFocusWithin) {
                if (_editor != null) {
                    _editor.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                }
                else {
                    MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                }
            }
        }

        /// <summary>
        /// Focuses the editor only when it does not already hold focus. Otherwise, or with no
        /// editor, the field itself is focused.
        /// </summary>
        void IEditField.Focus() {
            if (_editor != null && !_editor.IsKeyboardFocusWithin) {
                _editor.Focus();
            }
            else {
                Focus();
            }
        }

        /// <summary>
        /// The editor handlers keep EditFocusHelper.CurrentEditField pointing at this field while
        /// the editor holds keyboard focus.
        /// </summary>
        public override void OnApplyTemplate() {
            _editor = Template.FindName("PART_Editor", this) as FrameworkElement;

            if (_editor != null) {
                _editor.PreviewGotKeyboardFocus += WhenEditorGainsKeyboardFocus;
                _editor.PreviewLostKeyboardFocus += WhenEditorLosesKeyboardFocus;
            }

            base.OnApplyTemplate();
        }

        /// <summary>
        /// The base is not called, and the event is marked handled so GotFocus does not bubble past
        /// the field.
        /// </summary>
        protected override void OnGotFocus(RoutedEventArgs e) {
            if (_editor != null && !_editor.IsKeyboardFocusWithin) {
                _editor.Focus();
            }

            e.Handled = true;
        }

        protected override void OnPreviewGotKeyboardFocus(KeyboardFocusChangedEventArgs e) {
            EditFocusHelper.CurrentEditField = this;

            base.OnPreviewGotKeyboardFocus(e);
        }

        /// <summary>
        /// Clears only when the helper still points here. Leaving this field therefore never clears
        /// a field that has since taken over.
        /// </summary>
        protected override void OnPreviewLostKeyboardFocus(KeyboardFocusChangedEventArgs e) {
            if (EditFocusHelper.CurrentEditField == this) {
                EditFocusHelper.CurrentEditField = null;
            }

            base.OnPreviewLostKeyboardFocus(e);
        }

        private void WhenEditorGainsKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e) {
            EditFocusHelper.CurrentEditField = this;
        }

        private void WhenEditorLosesKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e) {
            if (EditFocusHelper.CurrentEditField == this) {
                EditFocusHelper.CurrentEditField = null;
            }
        }
    }
}
