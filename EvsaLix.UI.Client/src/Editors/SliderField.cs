using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using EvsaLix.UI.Views;

namespace EvsaLix.UI.Editors
{
    /// <summary>
    /// Represents editor field for editing and viewing floating point numbers in the form of bar, dragging the thumb along a track.
    /// </summary>
    /// 
    /// <example>
    /// <code>
    /// &lt;SliderField
    /// x:Name="SepalLengthSlider"
    /// Maximum="8"
    /// Minimum="3"
    /// SmallStep="0.1"
    /// ValueText="{Binding Value, ElementName=SepalLengthSlider, StringFormat=0.0}"
    /// IsWrappingText="True"
    /// TicksBrush="{DynamicResource IrisNormalBrush}"
    /// ThumbBrush="{DynamicResource IrisBrightBrush}"
    /// MiddleBrush="{DynamicResource IrisBrightBrush}" 
    /// FilledBrush="{DynamicResource IrisBrightBrush}" 
    /// EmptyBrush="{DynamicResource PrimaryCompAltPale1Brush}"
    /// UndecoratedTrackBrush="{DynamicResource PrimaryCompAltPale1Brush}"&gt;
    /// &lt;SliderField.Header&gt;
    /// &lt;TextBlock&gt;Sepal &lt;Run FontWeight="Bold"&gt;Length&lt;/Run&gt; (cm)&lt;/TextBlock&gt;
    /// &lt;/SliderField.Header&gt;
    /// &lt;/SliderField&gt;
    /// </code>
    /// </example>
    public class SliderField : ControlFieldBase, IRibbonHostable
    {
        static SliderField()
        {
            // Points the default style lookup at SliderField so the control uses its own template
            // rather than the one of ControlFieldBase.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SliderField), new FrameworkPropertyMetadata(typeof(SliderField)));
        }

        /// <summary>
        /// Identifies the CurrentValueToolTipPlacement dependency property.
        /// </summary>
        public static readonly DependencyProperty CurrentValueToolTipPlacementProperty = DependencyProperty.Register("CurrentValueToolTipPlacement", typeof(AutoToolTipPlacement), typeof(SliderField), new PropertyMetadata(AutoToolTipPlacement.None));

        /// <summary>
        /// Identifies the CurrentValueToolTipPrecision dependency property.
        /// </summary>
        public static readonly DependencyProperty CurrentValueToolTipPrecisionProperty = DependencyProperty.Register("CurrentValueToolTipPrecision", typeof(int), typeof(SliderField), new PropertyMetadata(0));

        /// <summary>
        /// Identifies the RepeatDelay dependency property.
        /// </summary>
        public static readonly DependencyProperty RepeatDelayProperty = DependencyProperty.Register("RepeatDelay", typeof(int), typeof(SliderField), new PropertyMetadata(0));

        /// <summary>
        /// Identifies the RepeatInterval dependency property.
        /// </summary>
        public static readonly DependencyProperty RepeatIntervalProperty = DependencyProperty.Register("RepeatInterval", typeof(int), typeof(SliderField), new PropertyMetadata(0));

        /// <summary>
        /// Identifies the IsReversed dependency property.
        /// </summary>
        public static readonly DependencyProperty IsReversedProperty = DependencyProperty.Register("IsReversed", typeof(bool), typeof(SliderField), new PropertyMetadata(false));

        /// <summary>
        /// Identifies the MoveToPoint dependency property.
        /// </summary>
        public static readonly DependencyProperty MoveToPointProperty = DependencyProperty.Register("MoveToPoint", typeof(bool), typeof(SliderField), new PropertyMetadata(true));

        /// <summary>
        /// Identifies the SnapToTicks dependency property.
        /// </summary>
        public static readonly DependencyProperty SnapToTicksProperty = DependencyProperty.Register("SnapToTicks", typeof(bool), typeof(SliderField), new PropertyMetadata(false));

        /// <summary>
        /// Identifies the Minimum dependency property.
        /// </summary>
        public static readonly DependencyProperty MinimumProperty = RangeBase.MinimumProperty.AddOwner(typeof(SliderField));

        /// <summary>
        /// Identifies the Maximum dependency property.
        /// </summary>
        public static readonly DependencyProperty MaximumProperty = RangeBase.MaximumProperty.AddOwner(typeof(SliderField));

        /// <summary>
        /// Identifies the SmallStep dependency property.
        /// </summary>
        public static readonly DependencyProperty SmallStepProperty = DependencyProperty.Register("SmallStep", typeof(double), typeof(SliderField), new PropertyMetadata(1.0));

        /// <summary>
        /// Identifies the LargeStep dependency property.
        /// </summary>
        public static readonly DependencyProperty LargeStepProperty = DependencyProperty.Register("LargeStep", typeof(double), typeof(SliderField), new PropertyMetadata(5.0));

        /// <summary>
        /// Identifies the Orientation dependency property.
        /// </summary>
        public static readonly DependencyProperty OrientationProperty = Slider.OrientationProperty.AddOwner(typeof(SliderField));

        /// <summary>
        /// Identifies the TickFrequency dependency property.
        /// </summary>
        public static readonly DependencyProperty TickFrequencyProperty = Slider.TickFrequencyProperty.AddOwner(typeof(SliderField));

        /// <summary>
        /// Identifies the Value dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = RangeBase.ValueProperty.AddOwner(typeof(SliderField), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Identifies the TickPlacement dependency property.
        /// </summary>
        public static readonly DependencyProperty TickPlacementProperty = Slider.TickPlacementProperty.AddOwner(typeof(SliderField));

        /// <summary>
        /// Identifies the Ticks dependency property.
        /// </summary>
        public static readonly DependencyProperty TicksProperty = Slider.TicksProperty.AddOwner(typeof(SliderField));

        /// <summary>
        /// Identifies the DelayUpdateWhenDragging dependency property.
        /// </summary>
        public static readonly DependencyProperty DelayUpdateWhenDraggingProperty = DependencyProperty.Register("DelayUpdateWhenDragging", typeof(bool), typeof(SliderField), new PropertyMetadata(true));

        /// <summary>
        /// Identifies the ChangeWithMouseWheel dependency property.
        /// </summary>
        public static readonly DependencyProperty ChangeWithMouseWheelProperty = DependencyProperty.Register("ChangeWithMouseWheel", typeof(bool), typeof(SliderField), new PropertyMetadata(true));

        /// <summary>
        /// Defines the AutoToolTipPlacement of the CurrentValueToolTip.
        /// </summary>
        public AutoToolTipPlacement CurrentValueToolTipPlacement
        {
            get => (AutoToolTipPlacement)GetValue(CurrentValueToolTipPlacementProperty);
            set => SetValue(CurrentValueToolTipPlacementProperty, value);
        }

        /// <summary>
        /// Gets or sets the precision displayed by the <see cref="CurrentValueToolTipPlacement" />.
        /// </summary>
        public int CurrentValueToolTipPrecision
        {
            get => (int)GetValue(CurrentValueToolTipPrecisionProperty);
            set => SetValue(CurrentValueToolTipPrecisionProperty, value);
        }

        /// <summary>
        /// Gets or sets the amount of time, in milliseconds, that the Button waits while it is pressed before it starts repeating. 
        /// This is a dependency property.
        /// Gets or sets the repeat delay property value.
        /// </summary>
        public int RepeatDelay
        {
            get => (int)GetValue(RepeatDelayProperty);
            set => SetValue(RepeatDelayProperty, value);
        }

        /// <summary>
        /// Gets or sets the amount of time, in milliseconds, between repeats once repeating starts. This is a dependency property.
        /// Gets or sets the repeat interval property value.
        /// </summary>
        public int RepeatInterval
        {
            get => (int)GetValue(RepeatIntervalProperty);
            set => SetValue(RepeatIntervalProperty, value);
        }

        /// <summary>
        /// Gets or sets if the direction of the Slider is reversed. This is a dependency property.
        /// Gets or sets the is reversed property value.
        /// </summary>
        public bool IsReversed
        {
            get => (bool)GetValue(IsReversedProperty);
            set => SetValue(IsReversedProperty, value);
        }

        /// <summary>
        /// Gets or sets if the thumb moves to where the user has clicked on the track. This is a dependency property.
        /// Gets or sets the move to point property value.
        /// </summary>
        public bool MoveToPoint
        {
            get => (bool)GetValue(MoveToPointProperty);
            set => SetValue(MoveToPointProperty, value);
        }

        /// <summary>
        /// Gets or sets whether the slider should update the Value property at each integer value, or update continuously (the default behavior).
        /// Gets or sets the snap to ticks property value.
        /// </summary>
        public bool SnapToTicks
        {
            get => (bool)GetValue(SnapToTicksProperty);
            set => SetValue(SnapToTicksProperty, value);
        }

        /// <summary>
        /// Gets or sets the Minimum value of the range.
        /// Gets or sets the minimum property value.
        /// </summary>
        public double Minimum
        {
            get => (double)GetValue(MinimumProperty);
            set => SetValue(MinimumProperty, value);
        }

        /// <summary>
        /// Gets or sets the Maximum value of the range.
        /// Gets or sets the maximum property value.
        /// </summary>
        public double Maximum
        {
            get => (double)GetValue(MaximumProperty);
            set => SetValue(MaximumProperty, value);
        }

        /// <summary>
        /// Gets or sets the small step of the range.
        /// Gets or sets the small step property value.
        /// </summary>
        public double SmallStep
        {
            get => (double)GetValue(SmallStepProperty);
            set => SetValue(SmallStepProperty, value);
        }

        /// <summary>
        /// Gets or sets the large step of the range.
        /// Gets or sets the large step property value.
        /// </summary>
        public double LargeStep
        {
            get => (double)GetValue(LargeStepProperty);
            set => SetValue(LargeStepProperty, value);
        }

        /// <summary>
        /// Gets or sets the orientation of the Slider.
        /// Gets or sets the orientation property value.
        /// </summary>
        public Orientation Orientation
        {
            get => (Orientation)GetValue(OrientationProperty);
            set => SetValue(OrientationProperty, value);
        }

        /// <summary>
        /// Gets or sets the TickFrequency of the Slider. This is a dependency property.
        /// Gets or sets the tick frequency property value.
        /// </summary>
        public double TickFrequency
        {
            get => (double)GetValue(TickFrequencyProperty);
            set => SetValue(TickFrequencyProperty, value);
        }

        /// <summary>
        /// Gets or sets the value property.
        /// This is a dependency property.
        /// </summary>
        public double Value
        {
            get => (double)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        /// <summary>
        /// Gets or sets the TickPlacement of the Slider. This is a dependency property.
        /// Gets or sets the tick placement property value.
        /// </summary>
        public TickPlacement TickPlacement
        {
            get => (TickPlacement)GetValue(TickPlacementProperty);
            set => SetValue(TickPlacementProperty, value);
        }

        /// <summary>
        /// Gets or sets whether the repeat buttons will delay the Thumb from updating the Value when it is being dragged.
        /// Gets or sets the delay update when dragging property value.
        /// </summary>
        public bool DelayUpdateWhenDragging
        {
            get => (bool)GetValue(DelayUpdateWhenDraggingProperty);
            set => SetValue(DelayUpdateWhenDraggingProperty, value);
        }

        /// <summary>
        /// Gets or sets whether the slider will change with the mouse wheel.
        /// Gets or sets the change with mouse wheel property value.
        /// </summary>
        public bool ChangeWithMouseWheel
        {
            get => (bool)GetValue(ChangeWithMouseWheelProperty);
            set => SetValue(ChangeWithMouseWheelProperty, value);
        }

        /// <summary>
        /// Gets or sets the Ticks of the Slider. This is a dependency property.
        /// Gets or sets the ticks property value.
        /// </summary>
        public DoubleCollection Ticks
        {
            get => (DoubleCollection)GetValue(TicksProperty);
            set => SetValue(TicksProperty, value);
        }

        bool IRibbonHostable.HandleKeyTip()
        {
            return false;
        }

        bool IRibbonHostable.SetFocus()
        {
            return this.Focus();
        }

        /// <summary>
        /// Performs the synchronization of edit source values with edit values.
        /// </summary>
        public override void SyncToSource()
        {
            // Pulls the value from the bound source back into Value, discarding any step made with
            // keys or wheel since the last sync; a one-way or unbound Value has nothing to pull
            // from.
            this.UpdateBindingTarget(ValueProperty);
        }

        /// <summary>
        /// Performs the synchronization of edit values with edit source values. 
        /// </summary>
        public override void SyncToTarget()
        {
            // Pushes the current Value into the bound source; together with SyncToSource this lets
            // a host choose when edits are committed instead of relying on the two-way default
            // alone.
            this.UpdateBindingSource(ValueProperty);
        }

        /// <summary>
        /// Occurs before the System.Windows.Input.Keyboard.PreviewKeyDown attached event reaches an element in its route that is derived from this class.
        /// </summary>
        /// <param name="e">The data for the event.</param>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);

            // Down and Left both decrease and Up and Right both increase, regardless of
            // Orientation or IsReversed, so arrow direction is fixed. The result is not clamped
            // here, so going below Minimum or above Maximum relies on the coercion inherited with
            // the RangeBase property.
            if (e.Key == Key.Down || e.Key == Key.Left)
            {
                // SetCurrentValue keeps any binding on Value alive, whereas a plain assignment
                // through the Value setter would replace a one-way binding with a local value.
                SetCurrentValue(ValueProperty, Value - SmallStep);
                // Marking the event handled stops the key from reaching the inner template parts
                // or moving focus, so each press changes Value exactly once by SmallStep, e.g. 4.0
                // becomes 3.9 with SmallStep 0.1.
                e.Handled = true;
            }

            // A separate if rather than else-if is harmless because one key cannot match both
            // groups; keys other than the four arrows pass through unhandled, and LargeStep is
            // never used for keys here.
            if (e.Key == Key.Up || e.Key == Key.Right)
            {
                SetCurrentValue(ValueProperty, Value + SmallStep);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Occurs before the System.Windows.Input.Mouse.PreviewMouseWheel attached event reaches an element in its route that is derived from this class.
        /// </summary>
        /// <param name="e">The data for the event.</param>
        protected override void OnPreviewMouseWheel(MouseWheelEventArgs e)
        {
            base.OnPreviewMouseWheel(e);

            // When wheel changes are disabled the event is left unhandled, so a surrounding scroll
            // viewer still scrolls.
            if (!ChangeWithMouseWheel) return;

            // Only the sign of Delta matters: one notch or a fast multi-notch spin of any
            // magnitude moves by a single SmallStep, and a zero Delta counts as a decrease.
            if (e.Delta > 0)
                SetCurrentValue(ValueProperty, Value + SmallStep);
            else
                SetCurrentValue(ValueProperty, Value - SmallStep);

            // Handling the wheel here prevents the enclosing scroll viewer from scrolling at the
            // same time the value changes.
            e.Handled = true;
        }
    }
}
