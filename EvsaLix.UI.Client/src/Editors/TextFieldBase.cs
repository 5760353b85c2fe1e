#region
using System.Windows;
using System.Windows.Controls.Primitives;
#endregion

namespace EvsaLix.UI.Editors
{
    /// <summary>
    /// Base class for any interface type that allows at least a text input.
    /// </summary>
    public abstract class TextFieldBase : ControlFieldBase
    {
        #region Properties
        /// <summary>
        /// Null by default, so no hint text shows until one is set.
        /// </summary>
        public static readonly DependencyProperty HintProperty = DependencyProperty.Register(
            nameof(Hint),
            typeof(string),
            typeof(TextFieldBase),
            new PropertyMetadata(null));

        /// <summary>
        /// Errors show inline and always by default. Both are per-field settings that this class
        /// only stores.
        /// </summary>
        public static readonly DependencyProperty ErrorLocationProperty = DependencyProperty.Register(
            nameof(ErrorLocation),
            typeof(ErrorLocation),
            typeof(TextFieldBase),
            new PropertyMetadata(ErrorLocation.Inline));

        public static readonly DependencyProperty ErrorVisibilityProperty = DependencyProperty.Register(
            nameof(ErrorVisibility),
            typeof(ErrorVisibility),
            typeof(TextFieldBase),
            new PropertyMetadata(ErrorVisibility.Always));

        /// <summary>
        /// Added from TextBoxBase rather than registered, so it keeps the TextBox default of false
        /// and its metadata. The spin commands of TimeSpanField watch this value to enable or
        /// disable themselves.
        /// </summary>
        public static readonly DependencyProperty IsReadOnlyProperty = TextBoxBase.IsReadOnlyProperty.AddOwner(
            typeof(TextFieldBase));

        public static readonly DependencyProperty AllowNullInputProperty = DependencyProperty.Register(
            nameof(AllowNullInput),
            typeof(bool),
            typeof(TextFieldBase),
            new PropertyMetadata(false));

        /// <summary>
        /// A double click selects all text by default.
        /// </summary>
        public static readonly DependencyProperty DoubleClickModeProperty = DependencyProperty.Register(
            nameof(DoubleClickMode),
            typeof(EditClickMode),
            typeof(TextFieldBase),
            new PropertyMetadata(EditClickMode.SelectAll));

        public static readonly DependencyProperty HintLocationProperty = DependencyProperty.Register(
            nameof(HintLocation),
            typeof(HintLocation),
            typeof(TextFieldBase),
            new PropertyMetadata(HintLocation.Fixed));

        /// <summary>
        /// Hint opacity is 0.54 by default. Values follow the WPF Opacity range of 0, fully
        /// transparent, to 1, fully opaque.
        /// </summary>
        public static readonly DependencyProperty HintOpacityProperty = DependencyProperty.Register(
            nameof(HintOpacity),
            typeof(double),
            typeof(TextFieldBase),
            new PropertyMetadata(0.54));

        /// <summary>
        /// Zero thickness on every side by default.
        /// </summary>
        public static readonly DependencyProperty TextBoxViewMarginProperty = DependencyProperty.Register(
            nameof(TextBoxViewMargin),
            typeof(Thickness),
            typeof(TextFieldBase),
            new PropertyMetadata(default(Thickness)));

        public static readonly DependencyProperty ResetOnLostFocusProperty = DependencyProperty.Register(
            nameof(ResetOnLostFocus),
            typeof(bool),
            typeof(TextFieldBase),
            new PropertyMetadata(false));

        /// <summary>
        /// Gets or sets a value indicating whether to reset text field on lost focus
        /// </summary>
        /// <value><c>true</c> if reset value on lost focus; otherwise, <c>false</c>.</value>
        /// <remarks>
        /// When this is set to true, if the user manipulates the text field, then moves
        /// focus to another control without hitting enter/tab, this text field will revert back to it's "last" state
        /// recorded from the underlying binding.
        /// Defaults to false.
        /// </remarks>
        public bool ResetOnLostFocus
        {
            get => (bool)GetValue(ResetOnLostFocusProperty);
            set => SetValue(ResetOnLostFocusProperty, value);
        }

        public Thickness TextBoxViewMargin
        {
            get => (Thickness)GetValue(TextBoxViewMarginProperty);
            set => SetValue(TextBoxViewMarginProperty, value);
        }

        public EditClickMode DoubleClickMode
        {
            get => (EditClickMode)GetValue(DoubleClickModeProperty);
            set => SetValue(DoubleClickModeProperty, value);
        }

        /// <summary>
        /// Gets or sets the hint location.
        /// </summary>
        /// <value>The hint location.</value>
        /// <remarks>
        /// Defaults to HintLocation.Fixed.
        /// </remarks>
        public HintLocation HintLocation
        {
            get => (HintLocation)GetValue(HintLocationProperty);
            set => SetValue(HintLocationProperty, value);
        }

        public double HintOpacity
        {
            get => (double)GetValue(HintOpacityProperty);
            set => SetValue(HintOpacityProperty, value);
        }

        /// <summary>
        /// Gets or sets the hint.
        /// </summary>
        /// <value>The hint.</value>
        /// <remarks>
        /// This text visibility is determined by HintLocation.
        /// </remarks>
        public string? Hint
        {
            get => (string?)GetValue(HintProperty);
            set => SetValue(HintProperty, value);
        }

        /// <summary>
        /// Gets or sets the error location.
        /// </summary>
        /// <value>The error location.</value>
        public ErrorLocation ErrorLocation
        {
            get => (ErrorLocation)GetValue(ErrorLocationProperty);
            set => SetValue(ErrorLocationProperty, value);
        }

        /// <summary>
        /// Gets or sets the error visibility.
        /// </summary>
        /// <value>The error visibility.</value>
        /// <remarks>
        /// Defaults to always.
        /// </remarks>
        public ErrorVisibility ErrorVisibility
        {
            get => (ErrorVisibility)GetValue(ErrorVisibilityProperty);
            set => SetValue(ErrorVisibilityProperty, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether this text field is read only.
        /// </summary>
        /// <value><c>true</c> if this instance is read only; otherwise, <c>false</c>.</value>
        /// <remarks>
        /// Defaults to false.
        /// </remarks>
        public bool IsReadOnly
        {
            get => (bool)GetValue(IsReadOnlyProperty);
            set => SetValue(IsReadOnlyProperty, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether this text field allows a null value.
        /// </summary>
        /// <value><c>true</c> if [allow null input]; otherwise, <c>false</c>.</value>
        /// <remarks>
        /// Defaults to false.
        /// </remarks>
        public bool AllowNullInput
        {
            get => (bool)GetValue(AllowNullInputProperty);
            set => SetValue(AllowNullInputProperty, value);
        }
        #endregion

        #region Virtual and Abstract
        /// <summary>
        /// Called after the field has taken keyboard focus, as in IRibbonHostable.SetFocus of
        /// TextField and TimeSpanField. Implementations select the whole text of their editor part.
        /// </summary>
        public abstract void SelectAllText();

        #endregion
    }
}
