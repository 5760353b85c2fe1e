/*
 * Implements a numeric spin editor that keeps a nullable double Value between Minimum and Maximum,
 * either clamping or wrapping values that cross a bound. Every change to Value runs
 * OnValueChanged, which applies CoerceNumericValue again; spins, wheel turns and bound changes
 * write through SetCurrentValue. Minimum and Maximum coerce against each other so that neither
 * crosses the other. The template part PART_Editor supplies the inner TextEdit used for focus and
 * selection. UpdateDeferModes decides when spins and wheel turns push Value to its binding source
 * through SyncToTarget.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reactive;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Input;
using EvsaLix.UI.Views;
using DevExpress.Xpf.Editors;
using ReactiveUI;

namespace EvsaLix.UI.Editors
{
    public class NumericField : TextFieldBase, IRibbonHostable
    {
        public ReactiveCommand<Unit, Unit> SpinDownCommand { get; }

        public ReactiveCommand<Unit, Unit> SpinUpCommand { get; }

        public static readonly DependencyProperty IsFloatProperty = DependencyProperty.Register(
          "IsFloat",
          typeof(bool),
          typeof(NumericField),
          new PropertyMetadata(false));

        public static readonly DependencyProperty IncrementProperty = DependencyProperty.Register(
            nameof(Increment),
            typeof(double),
            typeof(NumericField),
            new PropertyMetadata(1d));

        public static readonly DependencyProperty MaskProperty = DependencyProperty.Register(
            nameof(Mask),
            typeof(string),
            typeof(NumericField),
            new PropertyMetadata(null));

        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register(
            nameof(Maximum),
            typeof(double),
            typeof(NumericField),
            new PropertyMetadata(double.MaxValue, OnMaximumChanged, CoerceMaximum));

        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register(
            nameof(Minimum),
            typeof(double),
            typeof(NumericField),
            new PropertyMetadata(double.MinValue, OnMinimumChanged, CoerceMinimum));

        public static readonly DependencyProperty NullValueProperty = DependencyProperty.Register(
            nameof(NullValue),
            typeof(double?),
            typeof(NumericField),
            new PropertyMetadata(null));

        /// <summary>
        /// Value defaults to 0 rather than null, binds two-way by default and updates its source on
        /// each change. The true argument prohibits animating it. There is no coerce callback, so
        /// range enforcement happens afterwards in OnValueChanged.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
                    nameof(Value),
                    typeof(double?),
                    typeof(NumericField),
                    new FrameworkPropertyMetadata(
                        0.0,
                        FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                        OnValueChanged,
                        null,
                        true,
                        System.Windows.Data.UpdateSourceTrigger.PropertyChanged));

        /// <summary>
        /// Changing this to Never pushes Value to the binding source immediately, in
        /// OnUpdateDeferModesChanged.
        /// </summary>
        public static readonly DependencyProperty UpdateDeferModesProperty = DependencyProperty.Register(
            nameof(UpdateDeferModes),
            typeof(UpdateDeferModes),
            typeof(TextFieldBase),
            new PropertyMetadata(UpdateDeferModes.Default, OnUpdateDeferModesChanged));

        public static readonly DependencyProperty SpinnersVisibilityProperty = DependencyProperty.Register(
            nameof(SpinnersVisibility),
            typeof(Visibility),
            typeof(NumericField),
            new PropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty AllowSpinOnMouseWheelProperty = DependencyProperty.Register(
            nameof(AllowSpinOnMouseWheel),
            typeof(bool),
            typeof(NumericField),
            new PropertyMetadata(true));

        /// <summary>
        /// When this is true (the default) and WrapAround is false, values outside Minimum..Maximum
        /// are clamped. When both are false, out-of-range values are kept.
        /// </summary>
        public static readonly DependencyProperty CoerceOutOfRangeValuesProperty = DependencyProperty.Register(
            nameof(CoerceOutOfRangeValues),
            typeof(bool),
            typeof(NumericField),
            new PropertyMetadata(true));

        /// <summary>
        /// WrapAround takes precedence over clamping. With Minimum 0 and Maximum 10, the value 12
        /// becomes 0 when wrapping and 10 when clamping. Values inside the range are returned
        /// unchanged.
        /// </summary>
        private double CoerceNumericValue(double baseValue)
        {
            if (WrapAround)
            {
                if (baseValue > this.Maximum)
                {
                    return this.Minimum;
                }

                if (baseValue < this.Minimum)
                {
                    return this.Maximum;
                }
            }
            else if (CoerceOutOfRangeValues)
            {
                if (baseValue > this.Maximum)
                {
                    return this.Maximum;
                }

                if (baseValue < this.Minimum)
                {
                    return this.Minimum;
                }
            }

            return baseValue;
        }

        public static readonly DependencyProperty NullTextProperty = DependencyProperty.Register(
            nameof(NullText),
            typeof(string),
            typeof(NumericField),
            new PropertyMetadata(null));

        /// <summary>
        /// When true, a value past one bound jumps to the other bound, both while spinning and in
        /// OnValueChanged.
        /// </summary>
        public static readonly DependencyProperty WrapAroundProperty = DependencyProperty.Register(
            nameof(WrapAround),
            typeof(bool),
            typeof(NumericField),
            new PropertyMetadata(false));

        static NumericField()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
              typeof(NumericField),
              new FrameworkPropertyMetadata(typeof(NumericField)));
        }

        public NumericField()
        {
            // The spin commands are enabled only while IsReadOnly is false. The read-only state is
            // observed on the control's Dispatcher so that command availability updates arrive on
            // the UI thread.
            var executable = this.WhenAnyValue(x => x.IsReadOnly)
                .Select(readOnly => !readOnly)
                .ObserveOn(Dispatcher);

            SpinDownCommand = ReactiveCommand.Create(SpinDown, executable);
            SpinUpCommand = ReactiveCommand.Create(SpinUp, executable);

            // Each completed spin from either command pushes Value to the binding source when
            // UpdateDeferModes includes Spin.
            SpinDownCommand.Merge(SpinUpCommand).Subscribe(_ =>
            {
                if (UpdateDeferModes.HasFlag(UpdateDeferModes.Spin))
                {
                    this.SyncToTarget();
                }
            });
        }

        /// <summary>
        /// Holds the inner DevExpress editor found as the template part PART_Editor. It is null
        /// before the template is applied, or when the part is missing or is not a TextEdit, which
        /// is why callers use ?. on it.
        /// </summary>
        internal TextEdit Spinner { get; set; }

        public bool WrapAround
        {
            get => (bool)GetValue(WrapAroundProperty);
            set => SetValue(WrapAroundProperty, value);
        }

        public string NullText
        {
            get => (string)GetValue(NullTextProperty);
            set => SetValue(NullTextProperty, value);
        }

        public double? NullValue
        {
            get => (double?)GetValue(NullValueProperty);
            set => SetValue(NullValueProperty, value);
        }

        public bool CoerceOutOfRangeValues
        {
            get => (bool)GetValue(CoerceOutOfRangeValuesProperty);
            set => SetValue(CoerceOutOfRangeValuesProperty, value);
        }

        public bool AllowSpinOnMouseWheel
        {
            get => (bool)GetValue(AllowSpinOnMouseWheelProperty);
            set => SetValue(AllowSpinOnMouseWheelProperty, value);
        }

        public Visibility SpinnersVisibility
        {
            get => (Visibility)GetValue(SpinnersVisibilityProperty);
            set => SetValue(SpinnersVisibilityProperty, value);
        }

        public UpdateDeferModes UpdateDeferModes
        {
            get => (UpdateDeferModes)GetValue(UpdateDeferModesProperty);
            set => SetValue(UpdateDeferModesProperty, value);
        }

        public double Minimum
        {
            get => (double)GetValue(MinimumProperty);
            set => SetValue(MinimumProperty, value);
        }

        public double Maximum
        {
            get => (double)GetValue(MaximumProperty);
            set => SetValue(MaximumProperty, value);
        }

        public double? Value
        {
            get => (double?)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        public double Increment
        {
            get => (double)GetValue(IncrementProperty);
            set => SetValue(IncrementProperty, value);
        }

        public string Mask
        {
            get => (string)GetValue(MaskProperty);
            set => SetValue(MaskProperty, value);
        }

        bool IRibbonHostable.HandleKeyTip()
        {
            return false;
        }

        /// <summary>
        /// The method reports whether keyboard focus actually landed inside the control, and it
        /// selects the text only in that case.
        /// </summary>
        bool IRibbonHostable.SetFocus()
        {
            Focus();
            if (IsKeyboardFocusWithin)
            {
                SelectAllText();
            }

            return IsKeyboardFocusWithin;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            Spinner = Template.FindName("PART_Editor", this) as TextEdit;
        }

        public override void SelectAllText()
        {
            Spinner?.SelectAll();
        }

        /// <summary>
        /// Refreshes Value from its binding by calling UpdateBindingTarget on ValueProperty.
        /// </summary>
        public override void SyncToSource()
        {
            this.UpdateBindingTarget(ValueProperty);
        }

        /// <summary>
        /// Pushes Value outward by calling UpdateBindingSource on ValueProperty. Spins, wheel turns
        /// and switching UpdateDeferModes to Never all call it.
        /// </summary>
        public override void SyncToTarget()
        {
            this.UpdateBindingSource(ValueProperty);
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new NumericFieldAutomationPeer(this);
        }

        /// <summary>
        /// Focus on the outer control is forwarded to the inner editor so that typing goes straight
        /// into it. The event is marked handled before the base call runs.
        /// </summary>
        protected override void OnGotFocus(RoutedEventArgs e)
        {
            Spinner?.Focus();
            e.Handled = true;
            base.OnGotFocus(e);
        }

        /// <summary>
        /// Tab is handled here, before the inner editor sees it, and moves focus relative to this
        /// whole control: Shift+Tab goes to the previous element and Tab to the next. A Tab pressed
        /// without focus inside the control falls through to the base handler.
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Tab)
            {
                if (IsKeyboardFocusWithin)
                {
                    var direction = Keyboard.Modifiers.HasFlag(ModifierKeys.Shift)
                        ? FocusNavigationDirection.Previous
                        : FocusNavigationDirection.Next;
                    TraversalRequest request = new TraversalRequest(direction);
                    MoveFocus(request);
                    e.Handled = true;
                }
            }

            base.OnPreviewKeyDown(e);
        }

        protected override void OnPreviewMouseWheel(MouseWheelEventArgs e)
        {
            // The wheel spins one Increment per event whatever the size of the delta, and only
            // while keyboard focus is inside the control. A delta of 0 counts as a turn down.
            if (AllowSpinOnMouseWheel && IsKeyboardFocusWithin)
            {
                var steps = Math.Sign(e.Delta);
                if (steps <= 0)
                {
                    SpinDown();
                }
                else
                {
                    SpinUp();
                }
            }

            // This runs regardless of focus. When wheel spinning is allowed and the deferral modes
            // include MouseWheel, Value is pushed to the source and the event is marked handled
            // for later handlers.
            if (AllowSpinOnMouseWheel && UpdateDeferModes.HasFlag(UpdateDeferModes.MouseWheel))
            {
                SyncToTarget();
                e.Handled = true;
            }

            base.OnPreviewMouseWheel(e);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        private static object CoerceMaximum(DependencyObject d, object value)
        {
            // Keeps Maximum from dropping below Minimum. For example, with Minimum 5, setting
            // Maximum to 3 yields an effective Maximum of 5.
            var minimum = ((NumericField)d).Minimum;
            var val = (double)value;
            return val < minimum ? minimum : value;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        private static object CoerceMinimum(DependencyObject d, object value)
        {
            // Mirrors CoerceMaximum: a Minimum above Maximum is lowered to Maximum.
            var maximum = ((NumericField)d).Maximum;
            var val = (double)value;
            return val > maximum ? maximum : value;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        [SuppressMessage("Globalization", "CA1303:Do not pass literals as localized parameters")]
        private static void OnMaximumChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is NumericField nf))
            {
                return;
            }

            var newValue = (double)e.NewValue;
            // Re-coerces Minimum against the new Maximum. A Minimum that an older, smaller Maximum
            // held down, such as a requested 8 under a Maximum of 5, can then recover its
            // requested value when Maximum rises to 10.
            nf.CoerceValue(MinimumProperty);

            // Value is clamped to the new bound even when WrapAround is set. Nothing is done when
            // clamping is off or Value is null.
            if (nf.CoerceOutOfRangeValues)
            {
                if (nf.Value != null && nf.Value > newValue)
                {
                    nf.SetCurrentValue(ValueProperty, newValue);
                }
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        [SuppressMessage("Globalization", "CA1303:Do not pass literals as localized parameters")]
        private static void OnMinimumChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is NumericField nf))
            {
                return;
            }

            var newValue = (double)e.NewValue;
            // Mirrors OnMaximumChanged: re-coerces Maximum, then clamps Value up to the new
            // Minimum.
            nf.CoerceValue(MaximumProperty);

            if (nf.CoerceOutOfRangeValues)
            {
                if (nf.Value != null && nf.Value < newValue)
                {
                    nf.SetCurrentValue(ValueProperty, newValue);
                }
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        private static void OnUpdateDeferModesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is NumericField nf))
            {
                return;
            }

            // Turning deferral to Never pushes the current Value at once, so the binding source
            // matches Value from that point on.
            if ((UpdateDeferModes)e.NewValue == UpdateDeferModes.Never)
            {
                nf.SyncToTarget();
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is NumericField nf))
            {
                return;
            }

            // A null Value is left unchanged, because Minimum and Maximum apply only to numbers.
            if (e.NewValue == null)
            {
                return;
            }

            var baseValue = (double)e.NewValue;
            var numericCoercedValue = nf.CoerceNumericValue(baseValue);
            // Writes back only when coercion changed the number. That write re-enters this
            // callback with an in-range value, which compares equal and ends the recursion.
            if (Math.Abs(numericCoercedValue - baseValue) > double.Epsilon)
            {
                nf.SetCurrentValue(ValueProperty, numericCoercedValue);
            }
        }

        /// <summary>
        /// Does nothing for a read-only field or a null Value. Only crossing Minimum is handled
        /// here. For example, with Value 1, Increment 2 and Minimum 0, the result -1 becomes
        /// Maximum when wrapping, 0 when clamping, and stays -1 when both options are off.
        /// </summary>
        private void SpinDown()
        {
            if (IsReadOnly || Value == null)
            {
                return;
            }

            var nextValue = Value.Value - Increment;
            if (nextValue < Minimum)
            {
                if (WrapAround)
                {
                    nextValue = Maximum;
                }
                else if (CoerceOutOfRangeValues)
                {
                    nextValue = Minimum;
                }
            }

            SetCurrentValue(ValueProperty, nextValue);
        }

        /// <summary>
        /// Mirrors SpinDown at the upper bound. For example, Value 9 with Increment 2 and Maximum
        /// 10 gives Minimum when wrapping, 10 when clamping, and 11 otherwise.
        /// </summary>
        private void SpinUp()
        {
            if (IsReadOnly || Value == null)
            {
                return;
            }

            var nextValue = Value.Value + Increment;
            if (nextValue > Maximum)
            {
                if (WrapAround)
                {
                    nextValue = Minimum;
                }
                else if (CoerceOutOfRangeValues)
                {
                    nextValue = Maximum;
                }
            }

            SetCurrentValue(ValueProperty, nextValue);
        }
    }
}
