/*
 * A field control that wraps a templated ComboBox and exposes its items, text, selection and popup
 * state as its own dependency properties, so it can be hosted in a ribbon or used as an edit
 * field. Selection flows both ways: a change to SelectedItem is passed on to the inner ComboBox by
 * OnSelectedItemChanged and SetSelectedItem, and the inner ComboBox's SelectionChanged writes back
 * through SetCurrentValue. Any change to ItemTemplate, SelectedItemTemplate or
 * UseItemTemplateAsSelectedTemplate rebuilds a ComboItemTemplateSelector, which is exposed
 * read-only. Popup state lives in IsPopupOpen, which Open, Close and the IPopup members read or
 * set.
 */
namespace EvsaLix.UI.Editors {
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;

    using EvsaLix.UI.Controls;
    using EvsaLix.UI.Views;

    /// <summary>
    /// The template is expected to contain a ComboBox with this name; without it the properties
    /// still hold values, but selection is never passed to or from an inner combo.
    /// </summary>
    [TemplatePart(Name = "PART_ComboBox", Type = typeof(ComboBox))]
    public class ComboField : TextFieldBase, IRibbonHostable, IPopup {
        /// <summary>
        /// Static fields are assigned in the static constructor; several of them reuse the identity
        /// of existing ComboBox, Selector or ItemsControl properties through AddOwner instead of
        /// registering new ones.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty;
        public static readonly DependencyProperty IsPopupOpenProperty;
        public static readonly DependencyProperty TextMemberPathProperty;
        public static readonly DependencyProperty ItemTemplateProperty;
        public static readonly DependencyProperty SelectedItemTemplateProperty;
        public static readonly DependencyProperty SelectedItemProperty;
        public static readonly DependencyProperty TextProperty;
        public static readonly DependencyProperty IsEditableProperty;
        /// <summary>
        /// UpdateTemplateSelector writes through this key, while bindings and readers use
        /// ItemTemplateSelectorProperty, which has no public setter.
        /// </summary>
        public static readonly DependencyPropertyKey ItemTemplateSelectorKey;
        public static readonly DependencyProperty ItemTemplateSelectorProperty;
        public static readonly DependencyProperty UseItemTemplateAsSelectedTemplateProperty;

        /// <summary>
        /// Null until OnApplyTemplate finds the part; every use checks for null except
        /// WhenComboSelectionChanges, which can only run once the handler has been attached to a
        /// found ComboBox.
        /// </summary>
        private ComboBox _comboBox;

        static ComboField() {
            ItemsSourceProperty = ItemsControl.ItemsSourceProperty.AddOwner(typeof(ComboField));

            // Defaults to false and binds two-way by default, so a binding that omits Mode still
            // writes popup changes back to its source.
            IsPopupOpenProperty = DependencyProperty.Register("IsPopupOpen",
                                                              typeof(bool),
                                                              typeof(ComboField),
                                                              new FrameworkPropertyMetadata(false,
                                                                                            FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

            TextMemberPathProperty = DependencyProperty.Register("TextMemberPath",
                                                                 typeof(string),
                                                                 typeof(ComboField),
                                                                 new PropertyMetadata(null));

            // The selector copies template values when it is created, so it has to be rebuilt on
            // every change or it would keep showing the old template.
            ItemTemplateProperty = DependencyProperty.Register("ItemTemplate",
                                                               typeof(DataTemplate),
                                                               typeof(ComboField),
                                                               new PropertyMetadata(null,
                                                                                    (d,
                                                                                     args) => {
                                                                                         ((ComboField)d).UpdateTemplateSelector();
                                                                                     }));

            SelectedItemTemplateProperty = DependencyProperty.Register("SelectedItemTemplate",
                                                                       typeof(DataTemplate),
                                                                       typeof(ComboField),
                                                                       new PropertyMetadata(null,
                                                                                            (d,
                                                                                             args) => {
                                                                                                 ((ComboField)d).UpdateTemplateSelector();
                                                                                             }));

            // Reuses the Selector property with two-way binding by default and adds a callback
            // that passes each new value to the inner ComboBox.
            SelectedItemProperty = Selector.SelectedItemProperty.AddOwner(typeof(ComboField),
                                                                          new FrameworkPropertyMetadata(null,
                                                                                                        FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                                                                                                        OnSelectedItemChanged));

            // Text binds two-way by default and is journaled so that navigation can restore it.
            TextProperty = ComboBox.TextProperty.AddOwner(typeof(ComboField),
                                                          new FrameworkPropertyMetadata(null,
                                                                                        FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                                                        FrameworkPropertyMetadataOptions.Journal));

            // Reuses ComboBox's own metadata unchanged, so its default stays the ComboBox default.
            IsEditableProperty = ComboBox.IsEditableProperty.AddOwner(typeof(ComboField));

            ItemTemplateSelectorKey =
                DependencyProperty.RegisterReadOnly("ItemTemplateSelector",
                                                    typeof(DataTemplateSelector),
                                                    typeof(ComboField),
                                                    new PropertyMetadata());
            ItemTemplateSelectorProperty = ItemTemplateSelectorKey.DependencyProperty;

            // Changing the flag also rebuilds the selector, because it decides which template
            // fills the selected-item slot.
            UseItemTemplateAsSelectedTemplateProperty =
                DependencyProperty.Register("UseItemTemplateAsSelectedTemplate",
                                            typeof(bool),
                                            typeof(ComboField),
                                            new PropertyMetadata(false,
                                                                 OnUseItemTemplateAsSelectedTemplateChange));

            // Makes the control look up a default style keyed by its own type, where the
            // PART_ComboBox template is expected to live.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ComboField), new FrameworkPropertyMetadata(typeof(ComboField)));
        }

        public ComboField() {
            // Builds the first selector so that ItemTemplateSelector is set even when no template
            // property is ever assigned; with both templates null the selector falls back to
            // resource lookup.
            UpdateTemplateSelector();
        }

        public bool UseItemTemplateAsSelectedTemplate {
            get {
                return (bool)GetValue(UseItemTemplateAsSelectedTemplateProperty);
            }

            set {
                SetValue(UseItemTemplateAsSelectedTemplateProperty, value);
            }
        }

        public DataTemplateSelector ItemTemplateSelector {
            get {
                return (DataTemplateSelector)GetValue(ItemTemplateSelectorProperty);
            }

            // Private so the selector can only be replaced by UpdateTemplateSelector.
            private set {
                SetValue(ItemTemplateSelectorKey, value);
            }
        }

        public bool IsPopupOpen {
            get {
                return (bool)GetValue(IsPopupOpenProperty);
            }

            set {
                SetValue(IsPopupOpenProperty, value);
            }
        }

        public string TextMemberPath {
            get {
                return (string)GetValue(TextMemberPathProperty);
            }

            set {
                SetValue(TextMemberPathProperty, value);
            }
        }

        public DataTemplate ItemTemplate {
            get {
                return (DataTemplate)GetValue(ItemTemplateProperty);
            }

            set {
                SetValue(ItemTemplateProperty, value);
            }
        }

        public DataTemplate SelectedItemTemplate {
            get {
                return (DataTemplate)GetValue(SelectedItemTemplateProperty);
            }

            set {
                SetValue(SelectedItemTemplateProperty, value);
            }
        }

        public bool IsEditable {
            get {
                return (bool)GetValue(IsEditableProperty);
            }

            set {
                SetValue(IsEditableProperty, value);
            }
        }

        public string Text {
            get {
                return (string)GetValue(TextProperty);
            }

            set {
                SetValue(TextProperty, value);
            }
        }

        public object SelectedItem {
            get {
                return GetValue(SelectedItemProperty);
            }

            set {
                SetValue(SelectedItemProperty, value);
            }
        }

        public object ItemsSource {
            get {
                return GetValue(ItemsSourceProperty);
            }

            set {
                SetValue(ItemsSourceProperty, value);
            }
        }

        #region IPopup Members

        /// <summary>
        /// Reflects IsPopupOpen directly, so it agrees with whatever Open, Close or a binding last
        /// set.
        /// </summary>
        bool IPopup.IsOpen {
            get {
                return IsPopupOpen;
            }
        }

        void IPopup.Close() {
            Close();
        }

        void IPopup.Open() {
            Open();
        }

        #endregion

        /// <summary>
        /// Returning false means key tips are not handled by this control.
        /// </summary>
        bool IRibbonHostable.HandleKeyTip() {
            return false;
        }

        /// <summary>
        /// Reports whether focus actually landed inside the field, which is false if Focus did not
        /// take, for example when the control cannot receive focus.
        /// </summary>
        bool IRibbonHostable.SetFocus() {
            Focus();
            return IsKeyboardFocusWithin;
        }

        /// <summary>
        /// The current SelectedItem is copied into the combo before the handler is attached,
        /// because OnSelectedItemChanged may have run while no combo existed, and so that this
        /// first assignment does not trigger a write back.
        /// </summary>
        public override void OnApplyTemplate() {
            _comboBox = Template.FindName("PART_ComboBox", this) as ComboBox;

            if (_comboBox != null) {
                _comboBox.SelectedItem = SelectedItem;
                _comboBox.SelectionChanged += WhenComboSelectionChanges;
            }

            base.OnApplyTemplate();
        }

        /// <summary>
        /// SetCurrentValue changes the value without replacing a binding, so a two-way binding on
        /// IsPopupOpen stays in place and receives the change.
        /// </summary>
        public void Open() {
            SetCurrentValue(IsPopupOpenProperty, true);
        }

        public void Close() {
            SetCurrentValue(IsPopupOpenProperty, false);
        }

        public override void SelectAllText() {
            //
            // This control is a ComboBox, so just don't implement this function
            //
        }

        /// <summary>
        /// Only SelectedItem takes part in these syncs; Text and IsPopupOpen are not pushed or
        /// pulled here.
        /// </summary>
        public override void SyncToSource() {
            this.UpdateBindingTarget(SelectedItemProperty);
        }

        public override void SyncToTarget() {
            this.UpdateBindingSource(SelectedItemProperty);
        }

        /// <summary>
        /// Passes focus on to the inner combo when it exists, and marks the event handled before
        /// calling base, so ancestors that do not listen for handled events never see it.
        /// </summary>
        protected override void OnGotFocus(RoutedEventArgs e) {
            _comboBox?.Focus();
            e.Handled = true;
            base.OnGotFocus(e);
        }

        /// <summary>
        /// In the preview phase, before the inner ComboBox sees the key, Tab moves focus out of the
        /// whole field to the next element and Shift+Tab to the previous one; marking it handled
        /// stops the inner control from acting on the same key.
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs e) {
            if (e.Key == Key.Tab && IsKeyboardFocusWithin) {
                var direction = Keyboard.Modifiers.HasFlag(ModifierKeys.Shift) ?
                                    FocusNavigationDirection.Previous :
                                    FocusNavigationDirection.Next;
                var request = new TraversalRequest(direction);
                MoveFocus(request);

                e.Handled = true;
            }

            base.OnPreviewKeyDown(e);
        }

        /// <summary>
        /// The cast guards against a non-ComboField owner; a null result is silently ignored.
        /// </summary>
        private static void OnSelectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs args) {
            var field = d as ComboField;

            field?.SetSelectedItem(args.NewValue);
        }

        private static void OnUseItemTemplateAsSelectedTemplateChange(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            var field = d as ComboField;

            field?.UpdateTemplateSelector();
        }

        /// <summary>
        /// Before the template is applied the value is not lost: it stays in SelectedItem and
        /// OnApplyTemplate copies it over later.
        /// </summary>
        private void SetSelectedItem(object selectedItem) {
            if (_comboBox != null) {
                _comboBox.SelectedItem = selectedItem;
            }
        }

        /// <summary>
        /// With ItemTemplate A and SelectedItemTemplate B, the flag set to true gives a selector of
        /// {A, A} and set to false gives {A, B}; a null slot makes the selector fall back to
        /// resources.
        /// </summary>
        private void UpdateTemplateSelector() {
            ItemTemplateSelector = new ComboItemTemplateSelector { ItemTemplate = ItemTemplate,
                                                                   SelectedItemTemplate = UseItemTemplateAsSelectedTemplate ?
                                                                                              ItemTemplate :
                                                                                              SelectedItemTemplate };
        }

        /// <summary>
        /// SetCurrentValue keeps any binding on SelectedItem in place; the callback it triggers
        /// sets the combo to the value it already holds, which leaves that property unchanged, so
        /// the round trip stops there.
        /// </summary>
        private void WhenComboSelectionChanges(object sender, SelectionChangedEventArgs e) {
            SetCurrentValue(SelectedItemProperty, _comboBox.SelectedItem);
        }
    }
}
