/*
 * Presents a nullable toggle state through a ButtonBase whose template holds a ToggleButton named
 * PART_Toggle, and keeps IsToggled and the inner button's IsChecked in step in both directions.
 * Changes to IsToggled reach the inner button through the property-changed callback. The inner
 * button's Checked, Unchecked and Indeterminate events write back through SetCurrentValue, unless
 * the IsToggled binding uses a mode other than TwoWay or Default. Coercion keeps IsToggled to true
 * or false while IsThreeState is false, and runs again when that flag changes. Clicks and ribbon
 * key tips share OnToggle, which flips the state but never clears a radio-style toggle.
 */
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using EvsaLix.UI.Views;

namespace EvsaLix.UI.Editors
{
    [TemplatePart(Name = "PART_Toggle", Type = typeof(ToggleButton))]
    public class ToggleField : ButtonBase, IRibbonHostable
    {
        #region Dependency Properties
        public static readonly DependencyProperty ToggleStyleProperty = DependencyProperty.Register(
            nameof(ToggleStyle),
            typeof(ToggleStyle),
            typeof(ToggleField),
            new PropertyMetadata(ToggleStyle.Check));

        /// <summary>
        /// Defaults to false, binds two ways and updates its source on every change. The coerce
        /// callback runs before the changed callback, and animating this value is prohibited.
        /// </summary>
        public static readonly DependencyProperty IsToggledProperty = DependencyProperty.Register(
            nameof(IsToggled),
            typeof(bool?),
            typeof(ToggleField),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                OnToggleChanged, OnCoerceIsToggled, true, UpdateSourceTrigger.PropertyChanged));

        /// <summary>
        /// Changing this flag coerces IsToggled again, so a stored null turns into false when
        /// three-state is switched off.
        /// </summary>
        public static readonly DependencyProperty IsThreeStateProperty = DependencyProperty.Register(
            nameof(IsThreeState),
            typeof(bool),
            typeof(ToggleField),
            new PropertyMetadata(false, OnIsThreeStateChanged));

        public static readonly DependencyProperty RadioGroupNameProperty = DependencyProperty.Register(
            nameof(RadioGroupName),
            typeof(string),
            typeof(ToggleField),
            new PropertyMetadata(null));

        public static readonly DependencyProperty IsInBarEditItemProperty = ControlFieldBase.IsInBarEditItemProperty
            .AddOwner(typeof(ToggleField));

        static ToggleField()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ToggleField),
                new FrameworkPropertyMetadata(typeof(ToggleField)));
        }
        #endregion

        #region Fields
        /// <summary>
        /// The inner toggle button from the template. It is null until OnApplyTemplate finds a
        /// ToggleButton, and SyncToggle does nothing while it is null.
        /// </summary>
        private ToggleButton? _toggle;
        #endregion

        #region Properties
        /// <summary>
        /// Both radio styles count, so RadioFlat refuses to switch off just as Radio does.
        /// </summary>
        private bool IsRadio => ToggleStyle is ToggleStyle.Radio or ToggleStyle.RadioFlat;

        public ToggleStyle ToggleStyle
        {
            get => (ToggleStyle)GetValue(ToggleStyleProperty);
            set => SetValue(ToggleStyleProperty, value);
        }

        public bool? IsToggled
        {
            get => (bool?)GetValue(IsToggledProperty);
            set => SetValue(IsToggledProperty, value);
        }

        public bool IsThreeState
        {
            get => (bool)GetValue(IsThreeStateProperty);
            set => SetValue(IsThreeStateProperty, value);
        }

        public string? RadioGroupName
        {
            get => (string?)GetValue(RadioGroupNameProperty);
            set => SetValue(RadioGroupNameProperty, value);
        }

        public bool IsInBarEditItem
        {
            get => (bool)GetValue(IsInBarEditItemProperty);
            set => SetValue(IsInBarEditItemProperty, value);
        }

        #endregion

        #region IRibbonHostable
        bool IRibbonHostable.SetFocus()
        {
            return false;
        }

        /// <summary>
        /// Toggles as a click would and returns true. Since OnClick is not called here,
        /// ButtonBase's Click event and command are not raised.
        /// </summary>
        bool IRibbonHostable.HandleKeyTip()
        {
            OnToggle();
            return true;
        }

        #endregion

        #region Methods
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            _toggle = Template.FindName("PART_Toggle", this) as ToggleButton;

            if (_toggle != null)
            {
                // The handlers write changes made on the inner button back into IsToggled.
                // SyncToggle then gives the newly found button the current state, which the
                // changed callback could not deliver while no button existed.
                _toggle.Checked += WhenChecked;
                _toggle.Unchecked += WhenUnchecked;
                _toggle.Indeterminate += WhenIndeterminate;
                SyncToggle(IsToggled);
            }
        }

        protected override void OnClick()
        {
            // Toggling before base.OnClick means Click handlers and any command see the new
            // IsToggled value.
            OnToggle();
            base.OnClick();
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // Tab is turned into focus traversal from this control and marked handled, so the key
            // goes no further; Shift+Tab goes to Previous.
            if ((e.Key == Key.Tab) && IsKeyboardFocusWithin)
            {
                var direction = Keyboard.Modifiers.HasFlag(ModifierKeys.Shift)
                    ? FocusNavigationDirection.Previous
                    : FocusNavigationDirection.Next;
                var request = new TraversalRequest(direction);
                MoveFocus(request);
                e.Handled = true;
            }

            base.OnPreviewKeyDown(e);
        }

        internal void OnToggle()
        {
            // A null state counts as off, so an indeterminate toggle becomes true. OnToggle itself
            // never produces null.
            var current = IsToggled ?? false;
            var value = !current;

            // Radio styles only switch on. A toggled radio clicked again would go to false, so the
            // method returns and the state stays true.
            if (!value && IsRadio)
            {
                return;
            }

            // SetCurrentValue keeps any binding on IsToggled attached. The coerce and changed
            // callbacks then run and pass the new value to the inner button.
            SetCurrentValue(IsToggledProperty, value);
        }

        private bool? GetCoercedIsToggledValue(bool? baseValue)
        {
            // Two-state mode maps null to false and leaves true and false unchanged.
            if (IsThreeState == false)
            {
                return baseValue.GetValueOrDefault();
            }

            return baseValue;
        }

        private static object OnCoerceIsToggled(DependencyObject d, object basevalue)
        {
            var owner = d as ToggleField;

            if (owner == null)
            {
                // For any other owner the value passes through as bool?, and a non-bool value
                // turns into null.
                return basevalue as bool?;
            }
            return owner.GetCoercedIsToggledValue(basevalue as bool?);
        }

        private static void OnIsThreeStateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var owner = d as ToggleField;
            // Coercing again reruns OnCoerceIsToggled on the current base value. Any change it
            // produces goes through OnToggleChanged to the inner button.
            owner?.CoerceValue(IsToggledProperty);
        }

        private static void OnToggleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var owner = d as ToggleField;
            // Runs after coercion, so e.NewValue is already the coerced value.
            owner?.SyncToggle((bool?)e.NewValue);
        }

        private bool ShouldSyncToggleToBinding()
        {
            // With no Binding on IsToggled the expression is null, and then changes on the inner
            // button are always written back.
            var toggleExpr = GetBindingExpression(IsToggledProperty);
            if (toggleExpr?.ParentBinding is not { } bindingFromToggle)
            {
                return true;
            }

            var bindingMode = bindingFromToggle.Mode;
            // OneWay, OneTime and OneWayToSource return false, so the inner button's changes do
            // not overwrite the bound value. TwoWay and Default return true, and Default is
            // two-way here because of the metadata.
            return bindingMode is BindingMode.TwoWay or BindingMode.Default
                ;
        }

        private void SyncToggle(bool? newValue)
        {
            if (_toggle != null)
            {
                // Setting a different IsChecked raises the matching event on the inner button. Its
                // handler writes back the value IsToggled already holds, which causes no property
                // change, so the round trip ends there.
                _toggle.IsChecked = newValue;
            }
        }

        private void WhenChecked(object sender, RoutedEventArgs e)
        {
            if (ShouldSyncToggleToBinding())
            {
                SetCurrentValue(IsToggledProperty, true);
            }
        }

        private void WhenIndeterminate(object sender, RoutedEventArgs e)
        {
            if (ShouldSyncToggleToBinding())
            {
                // Coercion turns this null into false unless IsThreeState is true.
                SetCurrentValue(IsToggledProperty, (bool?)null);
            }
        }

        private void WhenUnchecked(object sender, RoutedEventArgs e)
        {
            if (ShouldSyncToggleToBinding())
            {
                SetCurrentValue(IsToggledProperty, false);
            }
        }
        #endregion
    }
}
