// Stands in for DevExpress (DevExpress.Xpf.Editors, .Editors.Settings): compile-level replacement,
// called members only.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace DevExpress.Xpf.Editors
{
    public delegate void EditValueChangedEventHandler(object sender, EditValueChangedEventArgs e);

    public class EditValueChangedEventArgs : RoutedEventArgs
    {
    }

    public class BaseEdit : Control
    {
        public static readonly DependencyProperty EditValueProperty = DependencyProperty.Register(nameof(EditValue), typeof(object), typeof(BaseEdit),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnEditValueChanged));

        public event EditValueChangedEventHandler EditValueChanged;

        public object EditValue
        {
            get => GetValue(EditValueProperty);
            set => SetValue(EditValueProperty, value);
        }

        private static void OnEditValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var edit = (BaseEdit)d;
            edit.EditValueChanged?.Invoke(edit, new EditValueChangedEventArgs());
        }
    }

    public class TextEdit : BaseEdit
    {
        public bool AllowSpinOnMouseWheel { get; set; } = true;

        /// <summary>
        /// The stand-in shows its value as its text.
        /// </summary>
        public string EditText => Convert.ToString(EditValue, System.Globalization.CultureInfo.CurrentCulture);

        /// <summary>
        /// The stand-in has no text part, so there is nothing to select.
        /// </summary>
        public void SelectAll()
        {
        }

        public void SpinUp() => Spin(1);

        public void SpinDown() => Spin(-1);

        /// <summary>
        /// Steps a numeric value by one; other values are left as they are.
        /// </summary>
        private void Spin(int step)
        {
            if (EditValue is IConvertible && !(EditValue is string))
            {
                EditValue = Convert.ToDouble(EditValue) + step;
            }
        }
    }

    public class ButtonEdit : TextEdit
    {
    }

    public class SpinButton : RepeatButton
    {
    }

    public class TrackBarEdit : BaseEdit
    {
        public double Value
        {
            get => EditValue == null ? 0d : Convert.ToDouble(EditValue);
            set => EditValue = value;
        }
    }
}

namespace DevExpress.Xpf.Editors.Settings
{
    public enum EditSettingsHorizontalAlignment
    {
        Default,
        Left,
        Center,
        Right,
        Stretch
    }
}
