/*
 * Defines a look-less progress control whose template renders the state held in its dependency
 * properties: progress value, indeterminate mode, visual style, a bar-item flag and a transitions
 * flag. The control itself performs no calculation. It only registers the properties and its
 * default style key.
 */
using System.Windows;
using System.Windows.Controls;


namespace EvsaLix.UI.Controls
{
    public class ProgressIndicator : Control
    {
        public static readonly DependencyProperty IsIndeterminateProperty = DependencyProperty.Register("IsIndeterminate", typeof(bool), typeof(ProgressIndicator), new PropertyMetadata(false));

        public static readonly DependencyProperty ProgressStyleProperty = DependencyProperty.Register("ProgressStyle", typeof(ProgressStyle), typeof(ProgressIndicator), new PropertyMetadata(ProgressStyle.Linear));

        /// <summary>
        /// Defaults to 0. No coercion or validation is registered, so any double is stored as
        /// given, and the template must handle values outside its expected range.
        /// </summary>
        public static readonly DependencyProperty ProgressProperty = DependencyProperty.Register("Progress", typeof(double), typeof(ProgressIndicator), new PropertyMetadata(0d));

        public static readonly DependencyProperty IsInBarEditItemProperty = DependencyProperty.Register(
            "IsInBarEditItem", typeof (bool), typeof (ProgressIndicator), new PropertyMetadata(false));

        /// <summary>
        /// The name is spelled DisableTransistions, and XAML and bindings must use that exact
        /// spelling. It defaults to false.
        /// </summary>
        public static readonly DependencyProperty DisableTransistionsProperty = DependencyProperty.Register(
            "DisableTransistions", typeof (bool), typeof (ProgressIndicator), new PropertyMetadata(false));

        public bool DisableTransistions
        {
            get { return (bool) GetValue(DisableTransistionsProperty); }
            set { SetValue(DisableTransistionsProperty, value); }
        }

        public bool IsInBarEditItem
        {
            get { return (bool) GetValue(IsInBarEditItemProperty); }
            set { SetValue(IsInBarEditItemProperty, value); }
        }

        static ProgressIndicator()
        {
            // Points the default style lookup at this type, so the theme must provide a style
            // keyed to ProgressIndicator for anything to render.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ProgressIndicator), new FrameworkPropertyMetadata(typeof(ProgressIndicator)));
        }

        public bool IsIndeterminate
        {
            get => (bool)GetValue(IsIndeterminateProperty);
            set => SetValue(IsIndeterminateProperty, value);
        }

        public ProgressStyle ProgressStyle
        {
            get => (ProgressStyle)GetValue(ProgressStyleProperty);
            set => SetValue(ProgressStyleProperty, value);
        }

        public double Progress
        {
            get => (double)GetValue(ProgressProperty);
            set => SetValue(ProgressProperty, value);
        }
    }
}
