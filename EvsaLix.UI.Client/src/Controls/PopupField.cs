/*
 * Defines a look-less drop-down field whose template shows a toggle button and a popup, using the
 * dependency properties here for content, templates, alignment, border, placement and animation.
 * The open state lives in IsPopupOpen. Open and Close change it through SetCurrentValue, and the
 * IPopup members forward to those methods. The control also implements IRibbonHostable, taking
 * focus on request and declining key tips.
 */
using System.Windows;
using System.Windows.Controls;
using EvsaLix.UI.Views;
using System.Windows.Media;
using System.Windows.Controls.Primitives;


namespace EvsaLix.UI.Controls
{
    public class PopupField : Control, IRibbonHostable, IPopup
    {
        public static readonly DependencyProperty PopupContentTemplateProperty = DependencyProperty.Register("PopupContentTemplate", typeof(DataTemplate), typeof(PopupField), new PropertyMetadata(null));

        public static readonly DependencyProperty PopupContentProperty = DependencyProperty.Register("PopupContent", typeof(object), typeof(PopupField), new PropertyMetadata(null));

        /// <summary>
        /// Both content alignments default to Stretch, so by default the popup content fills the
        /// space the template gives it.
        /// </summary>
        public static readonly DependencyProperty PopupContentHorizontalAlignmentProperty = DependencyProperty.Register("PopupContentHorizontalAlignment", typeof(HorizontalAlignment), typeof(PopupField), new PropertyMetadata(HorizontalAlignment.Stretch));

        public static readonly DependencyProperty PopupContentVerticalAlignmentProperty = DependencyProperty.Register("PopupContentVerticalAlignment", typeof(VerticalAlignment), typeof(PopupField), new PropertyMetadata(VerticalAlignment.Stretch));

        /// <summary>
        /// AddOwner shares Popup's own property, so its default value and metadata apply here too.
        /// The same goes for Placement below.
        /// </summary>
        public static readonly DependencyProperty PopupAnimationProperty = System.Windows.Controls.Primitives.Popup.PopupAnimationProperty.AddOwner(typeof(PopupField));

        public static readonly DependencyProperty PlacementProperty = System.Windows.Controls.Primitives.Popup.PlacementProperty.AddOwner(typeof(PopupField));

        public static readonly DependencyProperty ToggleButtonContentTemplateProperty = DependencyProperty.Register("ToggleButtonContentTemplate", typeof(DataTemplate), typeof(PopupField), new PropertyMetadata(null));

        /// <summary>
        /// Defaults to false. Like the other plain properties, it only carries a value for the
        /// template or style to read.
        /// </summary>
        public static readonly DependencyProperty IsInBarEditItemProperty = DependencyProperty.Register("IsInBarEditItem", typeof(bool), typeof(PopupField), new PropertyMetadata(false));

        /// <summary>
        /// Has no CLR wrapper, so it is set from XAML or through SetValue. It defaults to true.
        /// </summary>
        public static readonly DependencyProperty IsDropDownArrowVisibleProperty = DependencyProperty.Register("IsDropDownArrowVisible", typeof(bool), typeof(PopupField), new PropertyMetadata(true));

        public static readonly DependencyProperty ToggleButtonContentProperty = DependencyProperty.Register("ToggleButtonContent", typeof(object), typeof(PopupField), new PropertyMetadata(null));

        /// <summary>
        /// This is the single source of truth for whether the popup is open. IPopup.IsOpen reads
        /// it, and Open/Close write it.
        /// </summary>
        public static readonly DependencyProperty IsPopupOpenProperty = DependencyProperty.Register("IsPopupOpen", typeof(bool), typeof(PopupField), new PropertyMetadata(false));

        /// <summary>
        /// Typed as object, with a coerce callback that substitutes the field itself for null.
        /// </summary>
        public static readonly DependencyProperty PlacementTargetProperty = DependencyProperty.Register(
            "PlacementTarget", typeof (object), typeof (PopupField),
            new FrameworkPropertyMetadata(null, null, OnCoercePlacementTarget));

        /// <summary>
        /// Defaults to false.
        /// </summary>
        public static readonly DependencyProperty StaysOpenProperty = DependencyProperty.Register(
            "StaysOpen", typeof (bool), typeof (PopupField), new PropertyMetadata(false));

        /// <summary>
        /// Defaults to an all-zero Thickness, so no popup border is drawn unless a value is set.
        /// </summary>
        public static readonly DependencyProperty PopupBorderBrushThicknessProperty = DependencyProperty.Register("PopupBorderBrushThickness", typeof(Thickness), typeof(PopupField), new PropertyMetadata(new Thickness()));

        public static readonly DependencyProperty PopupBorderBrushProperty = DependencyProperty.Register("PopupBorderBrush", typeof(Brush), typeof(PopupField), new PropertyMetadata(null));

        static PopupField()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(PopupField),
                new FrameworkPropertyMetadata(typeof(PopupField)));
        }

        public Thickness PopupBorderBrushThickness
        {
            get => (Thickness)GetValue(PopupBorderBrushThicknessProperty);
            set => SetValue(PopupBorderBrushThicknessProperty, value);
        }

        public Brush PopupBorderBrush
        {
            get => (Brush)GetValue(PopupBorderBrushProperty);
            set => SetValue(PopupBorderBrushProperty, value);
        }

        public bool StaysOpen
        {
            get => (bool)GetValue(StaysOpenProperty);
            set => SetValue(StaysOpenProperty, value);
        }

        public object PlacementTarget
        {
            get => GetValue(PlacementTargetProperty);
            set => SetValue(PlacementTargetProperty, value);
        }

        public bool IsPopupOpen
        {
            get => (bool)GetValue(IsPopupOpenProperty);
            set => SetValue(IsPopupOpenProperty, value);
        }

        public object ToggleButtonContent
        {
            get => GetValue(ToggleButtonContentProperty);
            set => SetValue(ToggleButtonContentProperty, value);
        }

        public HorizontalAlignment PopupContentHorizontalAlignment
        {
            get => (HorizontalAlignment)GetValue(PopupContentHorizontalAlignmentProperty);
            set => SetValue(PopupContentHorizontalAlignmentProperty, value);
        }

        public VerticalAlignment PopupContentVerticalAlignment
        {
            get => (VerticalAlignment)GetValue(PopupContentVerticalAlignmentProperty);
            set => SetValue(PopupContentVerticalAlignmentProperty, value);
        }

        public object PopupContent
        {
            get => GetValue(PopupContentProperty);
            set => SetValue(PopupContentProperty, value);
        }

        public bool IsInBarEditItem
        {
            get => (bool)GetValue(IsInBarEditItemProperty);
            set => SetValue(IsInBarEditItemProperty, value);
        }

        public DataTemplate ToggleButtonContentTemplate
        {
            get => (DataTemplate)GetValue(ToggleButtonContentTemplateProperty);
            set => SetValue(ToggleButtonContentTemplateProperty, value);
        }

        public PlacementMode Placement
        {
            get => (PlacementMode)GetValue(PlacementProperty);
            set => SetValue(PlacementProperty, value);
        }

        public PopupAnimation PopupAnimation
        {
            get => (PopupAnimation)GetValue(PopupAnimationProperty);
            set => SetValue(PopupAnimationProperty, value);
        }

        public DataTemplate PopupContentTemplate
        {
            get => (DataTemplate)GetValue(PopupContentTemplateProperty);
            set => SetValue(PopupContentTemplateProperty, value);
        }

        bool IPopup.IsOpen => IsPopupOpen;

        /// <summary>
        /// Always returns false, meaning the field takes no action of its own for a key tip.
        /// </summary>
        bool IRibbonHostable.HandleKeyTip()
        {
            return false;
        }

        /// <summary>
        /// Returns the result of Focus(), which is false when the field cannot take keyboard focus.
        /// </summary>
        bool IRibbonHostable.SetFocus()
        {
            return Focus();
        }

        private static object OnCoercePlacementTarget(DependencyObject d, object basevalue)
        {
            // Whenever coercion runs on a null value, the field itself becomes the placement
            // target. A non-null value passes through unchanged.
            return basevalue ?? d;
        }

        public void Close()
        {
            // SetCurrentValue changes the value without replacing a binding on IsPopupOpen, so a
            // two-way binding keeps working after a programmatic close. The same holds for Open.
            SetCurrentValue(IsPopupOpenProperty, false);
        }

        public void Open()
        {
            SetCurrentValue(IsPopupOpenProperty, true);
        }

        void IPopup.Close()
        {
            Close();
        }

        void IPopup.Open()
        {
            Open();
        }
    }
}
